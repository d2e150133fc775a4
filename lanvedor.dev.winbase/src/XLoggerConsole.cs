/*
 * Shows log messages as coloured lines in a read-only black console box with an optional Clear
 * button. Error, Warn and both Info overloads go through _write, which queues the text with its
 * colour. Once the window handle exists, _write posts _flush to the UI thread with BeginInvoke.
 * _flush drains the queue, appends and colours each line, then scrolls to the end. OnHandleCreated
 * posts one more flush, so messages written before the handle existed appear once it does, and a
 * token given to SetCancelToken drops messages both when written and when flushed.
 */
using System.Collections.Concurrent;
using System.ComponentModel;
using lanvedor.dev.core;

namespace lanvedor.dev.winbase
{
    [ToolboxItem(false)]
    public class XLoggerConsole : UserControl, IXLogger2
    {
        /// <summary>
        /// Color.Empty in a queued item stands for the console's own ForeColor, which _flush puts
        /// in its place.
        /// </summary>
        private readonly ConcurrentQueue<Tuple<string, Color>> pending = new ConcurrentQueue<Tuple<string, Color>>();
        /// <summary>
        /// A default token is never cancelled, so nothing is dropped until SetCancelToken is
        /// called.
        /// </summary>
        private CancellationToken cancelToken;
        private bool hideClearBtn;

        private RichTextBox fld_console;
        private FlowLayoutPanel flowLayoutPanel1;
        private Button btn_clear;

        public XLoggerConsole()
        {
            InitializeComponent();
        }

        public bool lanvedor_HideClearBtn
        {
            get { return hideClearBtn; }
            set
            {
                hideClearBtn = value;
                // Hiding the button hides its whole top panel, so the console box fills the
                // control.
                flowLayoutPanel1.Visible = !value;
            }
        }

        public void SetCancelToken(CancellationToken token)
        {
            cancelToken = token;
        }

        public void ClearConsole()
        {
            fld_console.Clear();
        }

        public void Error(string msg)
        {
            _write(msg, Color.Red);
        }

        public void Info(string msg)
        {
            _write(msg, Color.Empty);
        }

        public void Info(string msg, Color color)
        {
            _write(msg, color);
        }

        public void Warn(string msg)
        {
            _write(msg, Color.DarkOrange);
        }

        private void _write(string msg, Color color)
        {
            if (cancelToken.IsCancellationRequested) return;
            // Every message goes through one queue that only the UI thread drains, so messages
            // keep their order whichever thread writes them.
            pending.Enqueue(Tuple.Create(msg, color));
            // BeginInvoke needs a handle; without one the message waits in the queue for the flush
            // posted by OnHandleCreated.
            if (IsHandleCreated) BeginInvoke(new Action(_flush));
        }

        private void _flush()
        {
            while (pending.TryDequeue(out var item))
            {
                // Cancelled items are still dequeued, so the queue empties instead of growing.
                if (cancelToken.IsCancellationRequested) continue;
                var start = fld_console.TextLength;
                fld_console.AppendText(item.Item1 + Environment.NewLine);
                // Selects from the old end to the new end, just the line that was appended, so
                // SelectionColor recolours only that line.
                fld_console.Select(start, fld_console.TextLength - start);
                fld_console.SelectionColor = item.Item2.IsEmpty ? fld_console.ForeColor : item.Item2;
            }
            // Collapsing the selection at the end leaves no text highlighted and puts the caret
            // where ScrollToCaret shows the newest line.
            fld_console.Select(fld_console.TextLength, 0);
            fld_console.ScrollToCaret();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            BeginInvoke(new Action(_flush));
        }

        private void btn_clear_Click(object sender, EventArgs e)
        {
            ClearConsole();
        }

        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            fld_console = new RichTextBox();
            flowLayoutPanel1 = new FlowLayoutPanel();
            btn_clear = new Button();
            flowLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // fld_console
            // 
            fld_console.BackColor = Color.Black;
            fld_console.ForeColor = Color.White;
            fld_console.Dock = DockStyle.Fill;
            fld_console.Font = new Font("Consolas", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_console.Name = "fld_console";
            fld_console.ReadOnly = true;
            fld_console.TabIndex = 1;
            fld_console.WordWrap = false;
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.Controls.Add(btn_clear);
            flowLayoutPanel1.Dock = DockStyle.Top;
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new Size(600, 35);
            flowLayoutPanel1.TabIndex = 0;
            // 
            // btn_clear
            // 
            btn_clear.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            btn_clear.Name = "btn_clear";
            btn_clear.Size = new Size(90, 27);
            btn_clear.TabIndex = 0;
            btn_clear.Text = "Clear";
            btn_clear.UseVisualStyleBackColor = true;
            btn_clear.Click += btn_clear_Click;
            // 
            // XLoggerConsole
            // 
            Controls.Add(fld_console);
            Controls.Add(flowLayoutPanel1);
            Name = "XLoggerConsole";
            Size = new Size(600, 300);
            flowLayoutPanel1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
