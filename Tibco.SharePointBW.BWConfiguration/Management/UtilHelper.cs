/*
 * Static helpers for WinForms screens: reset a combo box to a single entry, enable or disable
 * every control inside a tab page, widen a combo box drop-down to fit its longest item, and check
 * whether a string has GUID form. No state is kept between calls.
 */
using System;
using System.Windows.Forms;
using Tibco.SharePointBW.Common;
using System.Drawing;

namespace Tibco.SharePointBW.BWConfiguration.Management
{
    class UtilHelper
    {

        public static void ResetComboxControl(ComboBox comboBox, string itemValue)
        {
            comboBox.Items.Clear();
            // The item's text and value are both itemValue. After Clear, this is the only entry,
            // and it then becomes selected.
            StrItemVO vo = new StrItemVO(itemValue, itemValue);
            comboBox.Items.Add(vo);
            if (comboBox != null && comboBox.Items.Count > 0)
                comboBox.SelectedIndex = 0;
        }

        public static void EnableTab(TabPage page, bool enable)
        {
            EnableControls(page.Controls, enable);
        }
        /// <summary>
        /// This recurses depth-first, so nested containers and all their children get the same
        /// Enabled value. The tab page itself is not changed.
        /// </summary>
        private static void EnableControls(Control.ControlCollection ctls, bool enable)
        {
            foreach (Control ctl in ctls)
            {
                ctl.Enabled = enable;
                EnableControls(ctl.Controls, enable);
            }
        }

        /// <summary>
        /// Adjust ComboBox or ToolStripComboBox drop-down list width
        /// </summary>
        /// <param name="comboBox">ComboBox or ToolStripComboBox</param>
        public static void AdjustComboBoxDropDownListWidth(Object comboBox)
        {
            Graphics graphics = null;
            Font font = null;

            try
            {
                ComboBox cmb = null;
                if (comboBox is ComboBox)
                    cmb = (ComboBox)comboBox;
                else if (comboBox is ToolStripComboBox)
                    cmb = ((ToolStripComboBox)comboBox).ComboBox;
                else
                    return;

                // The search starts from the control's own width, so the drop-down never becomes
                // narrower than the box.
                var maxWidth = cmb.Width;
                graphics = cmb.CreateGraphics();
                font = cmb.Font;
                // The scroll bar width is added only when there are more items than fit at once.
                // For example, 12 items with MaxDropDownItems of 8 adds the system scroll bar
                // width to each measured item.
                var vertScrollBarWidth = cmb.Items.Count > cmb.MaxDropDownItems ? SystemInformation.VerticalScrollBarWidth : 0;
                int newWidth;

                foreach (var s in cmb.Items)
                {
                    if (s != null)
                    {
                        newWidth = (int)graphics.MeasureString(s.ToString().Trim(), font).Width + vertScrollBarWidth;
                        if (maxWidth < newWidth)
                            maxWidth = newWidth;
                    }
                }
                cmb.DropDownWidth = maxWidth;
            }
            catch (Exception ex)
            {
                // Any failure is logged with its stack trace and then swallowed, so DropDownWidth
                // keeps its earlier value.
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, "AdjustComboBoxDropDownListWidth method");
            }
            finally
            {
                // Only the Graphics created here is disposed. The font belongs to the control.
                if (graphics != null)
                    graphics.Dispose();
            }
        }

        public static bool IsGuid(string strToValidate)
        {
            bool bResult = false;
            // The pattern accepts 8-4-4-4-12 hex groups with an optional leading brace and an
            // optional trailing brace. The two braces are checked independently, so a string with
            // only one brace also matches.
            string regExpress = @"^(\{){0,1}[0-9a-fA-F]{8}\-[0-9a-fA-F]{4}\-[0-9a-fA-F]{4}\-[0-9a-fA-F]{4}\-[0-9a-fA-F]{12}(\}){0,1}$";
            // Null or empty input returns false without running the regex.
            if (strToValidate != null && !"".Equals(strToValidate))
                bResult = System.Text.RegularExpressions.Regex.IsMatch(strToValidate, regExpress);

            return bResult;
        }
    }
}
