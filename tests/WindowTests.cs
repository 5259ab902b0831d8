using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace printtransfer.Tests
{
    public class WindowTests
    {
        [Fact]
        public void FloatingWindow_SlidesToTheCorner_HidesToTheTrayAndSnapsRight()
        {
            Ui.LogIn();
            FloatingBallForm form = FloatingBallForm.Instance;
            Rectangle screen = Ui.Run(() => Screen.PrimaryScreen.Bounds);
            // Waits until the form settles in the bottom-right corner, 10 pixels from the right
            // edge and 120 from the bottom.
            Ui.WaitFor(() => form.Location == new Point(screen.Width - form.Width - 10, screen.Height - form.Height - 120));

            Ui.Run(() => Ui.Call(form, "buttonMini_Click", null, EventArgs.Empty));
            Assert.False(Ui.Run(() => form.Visible));
            Ui.Run(() => Ui.Call(form, "hideOrShowToolStripMenuItem_Click", null, EventArgs.Empty));
            Assert.True(Ui.Run(() => form.Visible));
            // Once the window is shown again, the tray menu item must read as the hide command.
            Assert.Equal("隐藏悬浮窗", Ui.Run(() => Ui.Field<ToolStripMenuItem>(form, "hideOrShowToolStripMenuItem").Text));

            // Dropping the form at the left edge should still snap it right; with a 1920-wide
            // screen and a 100-wide form, Left becomes 1810.
            Ui.Run(() => { form.Left = 0; Ui.Call(form, "FloatingBallForm_MouseUp", null, null); });
            Assert.Equal(screen.Width - form.Width - 10, Ui.Run(() => form.Left));
        }
    }
}
