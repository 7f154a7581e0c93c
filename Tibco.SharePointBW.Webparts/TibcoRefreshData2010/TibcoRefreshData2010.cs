/*
 * A web part with no markup of its own: when child controls are created it loads the refresh-data
 * user control from the control templates path and adds it as its only child.
 */
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Serialization;

namespace Tibco.SharePointBW.Webparts.TibcoRefreshData2010
{
    [ToolboxItem(false)]
    public class TibcoRefreshData2010 : WebPart
    {
        const string _ascxPath = @"~/_CONTROLTEMPLATES/Tibco.SharePointBW.Webparts/TibcoRefreshData2010/TibcoRefreshData2010UserControl.ascx";

        protected override void CreateChildControls()
        {
            Control control = Page.LoadControl(_ascxPath);
            Controls.Add(control);
        } 
    }
}
