/*
 * Id/display-name pair for picker lists. ToString returns name, so controls show it. Equals and
 * GetHashCode use only id, with ordinal comparison: items with the same id but different names are
 * equal, and two null ids also count as equal.
 */
using System;

namespace Tibco.SharePointBW.BWConfiguration.Management
{
    public class StrItemVO
    {
        public string id;
        public string name;

        public StrItemVO() { }

        public StrItemVO(string Id, string name)
        {
            id = Id;
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }

        public override bool Equals(object obj)
        {
            // Requires the exact same runtime type, so an instance of a derived class never equals
            // a plain StrItemVO.
            if (obj != null && this.GetType().Equals(obj.GetType()))
            {
                StrItemVO t = (StrItemVO)obj;
                return string.Equals(id, t.id);
            }
            else
            {
                return false;
            }
        }
        public override int GetHashCode()
        {
            return id == null ? 0 : id.GetHashCode();
        }
    }
}
