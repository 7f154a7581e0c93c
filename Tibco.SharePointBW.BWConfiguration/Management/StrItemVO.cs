namespace Tibco.SharePointBW.BWConfiguration.Management
{
    /// <summary>
    /// Object for Drop down combox with SharePoint DropDown web controls
    /// </summary>
    public class StrItemVO
    {
        /// <summary>
        /// id is the identity of the item: Equals and GetHashCode use only id, and name is display
        /// text.
        /// </summary>
        public string id;
        public string name;

        /// <summary>
        /// Default constructor
        /// </summary>
        public StrItemVO()
        {

        }
        /// <param name="Id">Id</param>
        /// <param name="name">Displayed Name</param>
        public StrItemVO(string Id, string name)
        {
            this.id = Id;
            this.name = name;
        }

        /// <summary>
        /// ComboBox shows ToString(), so items are listed by name while matching goes by id.
        /// </summary>
        public override string ToString()
        {
            return name;
        }

        public override bool Equals(object obj)
        {            
            // Needs an exact type match, so a subclass instance never equals a plain StrItemVO.
            if (obj != null && this.GetType().Equals(obj.GetType()))
            {
                StrItemVO s = (StrItemVO)obj;
                return string.Equals(this.id, s.id);
            }
            return false;
        }

        public override int GetHashCode()
        {            
            return this.id == null ? 0 : this.id.GetHashCode();
        }

    }
}
