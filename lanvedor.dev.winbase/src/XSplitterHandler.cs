/*
 * Keeps a SplitContainer's splitter at a remembered distance. The splitter starts at
 * initialDistance, and every resize puts it back there. Only a SplitterMoved event that follows a
 * SplitterMoving event replaces the remembered value; moves that raise SplitterMoved without
 * SplitterMoving leave it unchanged.
 */
using System.Windows.Forms;
namespace lanvedor.dev.winbase
{
    internal class XSplitterHandler
    {
        private SplitContainer splitContainer1;
        private int initialDistance;
        public XSplitterHandler(SplitContainer splitContainer1, int initialDistance)
        {
            {
                this.splitContainer1 = splitContainer1;
                this.initialDistance = initialDistance;

                // The three event handlers share these locals through their closures.
                var splitterDistance = initialDistance;
                var splitterIsMoving = false;

                splitContainer1.SplitterDistance = splitterDistance;

                splitContainer1.Resize += (sender, e) => {
                    splitContainer1.SplitterDistance = splitterDistance;
                };

                this.splitContainer1.SplitterMoving += (sender, e) => {
                    splitterIsMoving = true;
                };

                this.splitContainer1.SplitterMoved += (sender, e) => {
                    if (splitterIsMoving) {
                        splitterDistance = splitContainer1.SplitterDistance;
                        splitterIsMoving = false;
                    }
                };
            }
        }
    }
}
