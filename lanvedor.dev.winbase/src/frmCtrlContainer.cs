/*
 * Form that hosts a given control filling its client area, sized to the control but at least 400
 * by 200 (a 300 by 500 control gives 400 by 500). It stores itself in the control's _container so
 * the control can call CloseMe.
 */
using lanvedor.dev.core;

namespace lanvedor.dev.winbase
{
    public class frmCtrlContainer : Form, IXContainer
    {
        public frmCtrlContainer(IfrmCtrlContainer control, string title)
        {
            Text = title;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(Math.Max(control.Width, 400), Math.Max(control.Height, 200));
            control._container = this;
            control.Dock = DockStyle.Fill;
            Controls.Add(control);
        }

        public void CloseMe()
        {
            Close();
        }
    }
}
