/*
 * Loads a Field into text boxes and check boxes, lets lookup boxes offer choices drawn from
 * CmmHelper.XmlData, and on OK writes every value back into the same Field object. Type and
 * TxtType are shown in "code-label" form and reduced to the code when saved. Lookup choices are
 * built from the current text of the related boxes, so the app entered narrows the models, lists
 * and fields offered next. Nothing reaches the Field until OK passes validation, so closing drops
 * the edits.
 */
using Galaxy.Core;
using lanvedor.dev.core.XmlModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using View = lanvedor.dev.core.XmlModels.View;

namespace lanvedor.dev.winbase
{
    /// <summary>
    /// Panel that edits every property of a table or view field; on OK a new field is appended
    /// to its table's or view's Fields and the caller is notified.
    /// </summary>
    [ToolboxItem(false)]
    public class DesDbCmmField_Edit : IfrmCtrlContainer
    {
        /// <summary>
        /// Entries are "code-label" pairs; _get_code turns "N-Number" into the stored code "N", and
        /// _get_full_text turns it back.
        /// </summary>
        static readonly List<string> Types = new List<string> { "T-Text", "N-Number", "D-Date", "B-Bool" };
        static readonly List<string> TxtTypes = new List<string> { "L-List", "T-Table", "S-Sql" };
        /// <summary>
        /// These are handed straight to CmmHelper.SetSelection, so unlike the other pickers this
        /// list gets no empty first entry.
        /// </summary>
        static readonly List<string> DbTypes = new List<string> { "NVARCHAR", "VARCHAR", "INT", "BIGINT", "BIT", "DECIMAL(18,2)", "DATETIME2(7)", "DATE" };

        /// <summary>
        /// The object being edited; its properties change only in btn_ok_Click.
        /// </summary>
        Field field;
        /// <summary>
        /// The owning table's or view's Fields; it is appended to only when field is new.
        /// </summary>
        List<Field> fields;
        /// <summary>
        /// The caller's callback, which may be null; it runs after a successful OK.
        /// </summary>
        Action action;

        private FlowLayoutPanel flowLayoutPanel1;
        private Button btn_close;
        private Button btn_ok;
        private Panel panel1;
        private Label label1;
        private TextBox fld_name;
        private Label label2;
        private TextBox fld_type;
        private Label label3;
        private TextBox fld_format;
        private Label label4;
        private TextBox fld_key_order;
        private Label label5;
        private TextBox fld_db_type;
        private Label label6;
        private TextBox fld_db_len;
        private Label label7;
        private TextBox fld_descr;
        private CheckBox fld_no_calc;
        private CheckBox fld_auto_number;
        private CheckBox fld_web_only;
        private CheckBox fld_multi_val;
        private Label label8;
        private TextBox fld_txt_type;
        private Label label9;
        private TextBox fld_txt_app;
        private Label label10;
        private TextBox fld_txt_list;
        private Label label11;
        private TextBox fld_txt_obj;
        private Label label12;
        private TextBox fld_txt_code;
        private Label label13;
        private TextBox fld_txt_text;
        private Label label14;
        private TextBox fld_ref_app;
        private Label label15;
        private TextBox fld_ref_tab;
        private Label label16;
        private TextBox fld_ref_fld;

        public DesDbCmmField_Edit(Field field, Table table, Action action) : this(field, table.Fields, action)
        {
        }
        public DesDbCmmField_Edit(Field field, View view, Action action) : this(field, view.Fields, action)
        {
        }
        /// <summary>
        /// Both public constructors lead here and differ only in which Fields list they pass.
        /// </summary>
        DesDbCmmField_Edit(Field field, List<Field> fields, Action action)
        {
            InitializeComponent();
            this.field = field;
            this.fields = fields;
            this.action = action;
            CmmHelper.SetNumStuff(fld_key_order);
            CmmHelper.SetNumStuff(fld_db_len);
            // DECIMAL and DATETIME2 carry their precision in DbType; other types may be typed in.
            CmmHelper.SetSelection(fld_db_type, () => { return DbTypes; }, null, true);
            _set_selection(fld_type, () => Types);
            _set_selection(fld_txt_type, () => TxtTypes);
            _set_selection(fld_txt_app, () => CmmHelper.XmlData.GetApps().Select(x => x.AppId));
            // Each lambda reads the other boxes' Text each time it is called, not once here, so
            // the choices follow the app and model currently entered.
            _set_selection(fld_txt_list, () => CmmHelper.XmlData.GetLists(fld_txt_app.Text).Select(x => x.Name));
            _set_selection(fld_txt_obj, () => CmmHelper.XmlData.GetModels(fld_txt_app.Text).Select(x => x.Name));
            // The code choices and the text choices both list the fields of the model named in
            // fld_txt_obj.
            _set_selection(fld_txt_code, () => CmmHelper.XmlData.GetAllFields(fld_txt_app.Text, fld_txt_obj.Text).Select(x => x.Name));
            _set_selection(fld_txt_text, () => CmmHelper.XmlData.GetAllFields(fld_txt_app.Text, fld_txt_obj.Text).Select(x => x.Name));
            _set_selection(fld_ref_app, () => CmmHelper.XmlData.GetApps().Select(x => x.AppId));
            _set_selection(fld_ref_tab, () => CmmHelper.XmlData.GetModels(fld_ref_app.Text).Select(x => x.Name));
            // Only the reference-field picker gets a success callback, and that callback copies
            // the referenced field's types.
            _set_selection(fld_ref_fld, () => CmmHelper.XmlData.GetAllFields(fld_ref_app.Text, fld_ref_tab.Text).Select(x => x.Name), _take_ref_types);
            _init();
        }
        /// <summary>
        /// The empty first choice lets a lookup be cleared.
        /// </summary>
        void _set_selection(TextBox control, Func<IEnumerable<string>> values, Action successFunc = null)
        {
            // Prepend builds a fresh list on each call, so source lists such as Types are not
            // changed.
            CmmHelper.SetSelection(control, () => { return values().Prepend("").ToList(); }, successFunc, false);
        }
        /// <summary>
        /// Code generation takes the type from the referenced field, but DeployDb reads this
        /// field's own DbType, so both are copied when a reference is picked.
        /// </summary>
        void _take_ref_types()
        {
            var refField = CmmHelper.XmlData.FindTableField(fld_ref_app.Text, fld_ref_tab.Text, fld_ref_fld.Text);
            // If no field matches, the type boxes are left as they are.
            if (refField == null) return;
            fld_type.Text = _get_full_text(Types, refField.Type);
            fld_db_type.Text = refField.DbType;
            fld_db_len.Text = refField.DbLen.ToString();
        }
        void _init()
        {
            fld_name.Text = field.Name;
            fld_type.Text = _get_full_text(Types, field.Type);
            fld_format.Text = field.Format;
            // Numbers are shown with ToString, so KeyOrder 0 shows as "0" rather than blank.
            fld_key_order.Text = field.KeyOrder.ToString();
            fld_db_type.Text = field.DbType;
            fld_db_len.Text = field.DbLen.ToString();
            fld_no_calc.Checked = field.NoCalc;
            fld_auto_number.Checked = field.AutoNumber;
            fld_web_only.Checked = field.WebOnly;
            fld_multi_val.Checked = field.MultiVal;
            fld_descr.Text = field.Descr;
            // An empty or unknown TxtType code is shown unchanged by _get_full_text.
            fld_txt_type.Text = _get_full_text(TxtTypes, field.TxtType);
            fld_txt_app.Text = field.TxtApp;
            fld_txt_list.Text = field.TxtList;
            fld_txt_obj.Text = field.TxtObj;
            fld_txt_code.Text = field.TxtCode;
            fld_txt_text.Text = field.TxtText;
            fld_ref_app.Text = field.RefApp;
            fld_ref_tab.Text = field.RefTab;
            fld_ref_fld.Text = field.RefFld;
        }
        /// <summary>
        /// Shows a stored code in the "code-label" form the picker offers; an unknown code is shown
        /// as it is, so it survives a round trip.
        /// </summary>
        static string _get_full_text(List<string> values, string code)
        {
            // For example, code "D" becomes "D-Date"; code "X" matches nothing and is returned as
            // "X", and a null code comes back null.
            return values.FirstOrDefault(x => _get_code(x) == code) ?? code;
        }
        static string _get_code(string text)
        {
            return text.XSplit("-").XFirst().XTrim();
        }
        void btn_close_Click(object sender, EventArgs e)
        {
            // Nothing has been written to field yet, so closing discards the edits.
            this._container.CloseMe();
        }
        void btn_ok_Click(object sender, EventArgs e)
        {
            // Trimmed and upper-cased, so " cust_id " is saved as "CUST_ID".
            string name = fld_name.Text.XTrim().ToUpper();

            List<string> errors = new List<string>();
            // Name is the only value checked; on error the method returns before touching field.
            if (name.IsInitial()) errors.Add("Name can not be empty!");
            if (errors.Any())
            {
                CmmHelper.Alert(errors);
                return;
            }

            field.Name = name;
            field.Type = _get_code(fld_type.Text);
            field.Format = fld_format.Text.XTrim();
            field.KeyOrder = fld_key_order.Text.ToInt32();
            // DbType is kept as typed apart from trimming, so a free-text type such as VARCHAR(20)
            // passes through.
            field.DbType = fld_db_type.Text.XTrim();
            field.DbLen = fld_db_len.Text.ToInt32();
            field.NoCalc = fld_no_calc.Checked;
            field.AutoNumber = fld_auto_number.Checked;
            field.WebOnly = fld_web_only.Checked;
            field.MultiVal = fld_multi_val.Checked;
            field.Descr = fld_descr.Text.XTrim();
            field.TxtType = _get_code(fld_txt_type.Text);
            // Lookup texts are saved exactly as entered, without trimming.
            field.TxtApp = fld_txt_app.Text;
            field.TxtList = fld_txt_list.Text;
            field.TxtObj = fld_txt_obj.Text;
            field.TxtCode = fld_txt_code.Text;
            field.TxtText = fld_txt_text.Text;
            field.RefApp = fld_ref_app.Text;
            field.RefTab = fld_ref_tab.Text;
            field.RefFld = fld_ref_fld.Text;
            // Clearing IsNewDoc before adding stops a second OK on the same object from adding it
            // twice; a field that is not new is only updated in place and never added.
            if (field.IsNewDoc)
            {
                field.IsNewDoc = false;
                fields.Add(field);
            }
            // The callback runs before CloseMe, while the panel is still shown.
            if (action != null) action();
            this._container.CloseMe();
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
        /// <summary>
        /// Designer layout puts the core properties in the left column and the text-lookup and
        /// reference boxes in the right; only the two buttons get Click handlers here.
        /// </summary>
        private void InitializeComponent()
        {
            flowLayoutPanel1 = new FlowLayoutPanel();
            btn_close = new Button();
            btn_ok = new Button();
            panel1 = new Panel();
            label1 = new Label();
            fld_name = new TextBox();
            label2 = new Label();
            fld_type = new TextBox();
            label3 = new Label();
            fld_format = new TextBox();
            label4 = new Label();
            fld_key_order = new TextBox();
            label5 = new Label();
            fld_db_type = new TextBox();
            label6 = new Label();
            fld_db_len = new TextBox();
            label7 = new Label();
            fld_descr = new TextBox();
            fld_no_calc = new CheckBox();
            fld_auto_number = new CheckBox();
            fld_web_only = new CheckBox();
            fld_multi_val = new CheckBox();
            label8 = new Label();
            fld_txt_type = new TextBox();
            label9 = new Label();
            fld_txt_app = new TextBox();
            label10 = new Label();
            fld_txt_list = new TextBox();
            label11 = new Label();
            fld_txt_obj = new TextBox();
            label12 = new Label();
            fld_txt_code = new TextBox();
            label13 = new Label();
            fld_txt_text = new TextBox();
            label14 = new Label();
            fld_ref_app = new TextBox();
            label15 = new Label();
            fld_ref_tab = new TextBox();
            label16 = new Label();
            fld_ref_fld = new TextBox();
            flowLayoutPanel1.SuspendLayout();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.Controls.Add(btn_close);
            flowLayoutPanel1.Controls.Add(btn_ok);
            flowLayoutPanel1.Dock = DockStyle.Top;
            flowLayoutPanel1.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            flowLayoutPanel1.Location = new Point(0, 0);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new Size(800, 35);
            flowLayoutPanel1.TabIndex = 13;
            // 
            // btn_close
            // 
            btn_close.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            btn_close.Location = new Point(3, 3);
            btn_close.Name = "btn_close";
            btn_close.Size = new Size(90, 27);
            btn_close.TabIndex = 1;
            btn_close.Text = "Close";
            btn_close.UseVisualStyleBackColor = true;
            btn_close.Click += btn_close_Click;
            // 
            // btn_ok
            // 
            btn_ok.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            btn_ok.Location = new Point(99, 3);
            btn_ok.Name = "btn_ok";
            btn_ok.Size = new Size(90, 27);
            btn_ok.TabIndex = 2;
            btn_ok.Text = "OK";
            btn_ok.UseVisualStyleBackColor = true;
            btn_ok.Click += btn_ok_Click;
            // 
            // panel1
            // 
            panel1.Controls.Add(fld_ref_fld);
            panel1.Controls.Add(label16);
            panel1.Controls.Add(fld_ref_tab);
            panel1.Controls.Add(label15);
            panel1.Controls.Add(fld_ref_app);
            panel1.Controls.Add(label14);
            panel1.Controls.Add(fld_txt_text);
            panel1.Controls.Add(label13);
            panel1.Controls.Add(fld_txt_code);
            panel1.Controls.Add(label12);
            panel1.Controls.Add(fld_txt_obj);
            panel1.Controls.Add(label11);
            panel1.Controls.Add(fld_txt_list);
            panel1.Controls.Add(label10);
            panel1.Controls.Add(fld_txt_app);
            panel1.Controls.Add(label9);
            panel1.Controls.Add(fld_txt_type);
            panel1.Controls.Add(label8);
            panel1.Controls.Add(fld_multi_val);
            panel1.Controls.Add(fld_web_only);
            panel1.Controls.Add(fld_auto_number);
            panel1.Controls.Add(fld_no_calc);
            panel1.Controls.Add(fld_descr);
            panel1.Controls.Add(label7);
            panel1.Controls.Add(fld_db_len);
            panel1.Controls.Add(label6);
            panel1.Controls.Add(fld_db_type);
            panel1.Controls.Add(label5);
            panel1.Controls.Add(fld_key_order);
            panel1.Controls.Add(label4);
            panel1.Controls.Add(fld_format);
            panel1.Controls.Add(label3);
            panel1.Controls.Add(fld_type);
            panel1.Controls.Add(label2);
            panel1.Controls.Add(fld_name);
            panel1.Controls.Add(label1);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(0, 35);
            panel1.Name = "panel1";
            panel1.Size = new Size(800, 305);
            panel1.TabIndex = 14;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            label1.Location = new Point(6, 9);
            label1.Margin = new Padding(4, 0, 4, 0);
            label1.Name = "label1";
            label1.Size = new Size(32, 17);
            label1.TabIndex = 0;
            label1.Text = "Name";
            // 
            // fld_name
            // 
            fld_name.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_name.Location = new Point(103, 6);
            fld_name.Margin = new Padding(4, 3, 4, 3);
            fld_name.Name = "fld_name";
            fld_name.Size = new Size(250, 25);
            fld_name.TabIndex = 1;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            label2.Location = new Point(6, 40);
            label2.Margin = new Padding(4, 0, 4, 0);
            label2.Name = "label2";
            label2.Size = new Size(32, 17);
            label2.TabIndex = 2;
            label2.Text = "Type";
            // 
            // fld_type
            // 
            fld_type.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_type.Location = new Point(103, 37);
            fld_type.Margin = new Padding(4, 3, 4, 3);
            fld_type.Name = "fld_type";
            fld_type.Size = new Size(250, 25);
            fld_type.TabIndex = 3;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            label3.Location = new Point(6, 71);
            label3.Margin = new Padding(4, 0, 4, 0);
            label3.Name = "label3";
            label3.Size = new Size(48, 17);
            label3.TabIndex = 4;
            label3.Text = "Format";
            // 
            // fld_format
            // 
            fld_format.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_format.Location = new Point(103, 68);
            fld_format.Margin = new Padding(4, 3, 4, 3);
            fld_format.Name = "fld_format";
            fld_format.Size = new Size(250, 25);
            fld_format.TabIndex = 5;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            label4.Location = new Point(6, 102);
            label4.Margin = new Padding(4, 0, 4, 0);
            label4.Name = "label4";
            label4.Size = new Size(64, 17);
            label4.TabIndex = 6;
            label4.Text = "KeyOrder";
            // 
            // fld_key_order
            // 
            fld_key_order.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_key_order.Location = new Point(103, 99);
            fld_key_order.Margin = new Padding(4, 3, 4, 3);
            fld_key_order.Name = "fld_key_order";
            fld_key_order.Size = new Size(100, 25);
            fld_key_order.TabIndex = 7;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            label5.Location = new Point(6, 133);
            label5.Margin = new Padding(4, 0, 4, 0);
            label5.Name = "label5";
            label5.Size = new Size(48, 17);
            label5.TabIndex = 8;
            label5.Text = "DbType";
            // 
            // fld_db_type
            // 
            fld_db_type.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_db_type.Location = new Point(103, 130);
            fld_db_type.Margin = new Padding(4, 3, 4, 3);
            fld_db_type.Name = "fld_db_type";
            fld_db_type.Size = new Size(250, 25);
            fld_db_type.TabIndex = 9;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            label6.Location = new Point(6, 164);
            label6.Margin = new Padding(4, 0, 4, 0);
            label6.Name = "label6";
            label6.Size = new Size(40, 17);
            label6.TabIndex = 10;
            label6.Text = "DbLen";
            // 
            // fld_db_len
            // 
            fld_db_len.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_db_len.Location = new Point(103, 161);
            fld_db_len.Margin = new Padding(4, 3, 4, 3);
            fld_db_len.Name = "fld_db_len";
            fld_db_len.Size = new Size(100, 25);
            fld_db_len.TabIndex = 11;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            label7.Location = new Point(6, 195);
            label7.Margin = new Padding(4, 0, 4, 0);
            label7.Name = "label7";
            label7.Size = new Size(40, 17);
            label7.TabIndex = 12;
            label7.Text = "Descr";
            // 
            // fld_descr
            // 
            fld_descr.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_descr.Location = new Point(103, 192);
            fld_descr.Margin = new Padding(4, 3, 4, 3);
            fld_descr.Name = "fld_descr";
            fld_descr.Size = new Size(250, 25);
            fld_descr.TabIndex = 13;
            // 
            // fld_no_calc
            // 
            fld_no_calc.AutoSize = true;
            fld_no_calc.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_no_calc.Location = new Point(103, 223);
            fld_no_calc.Name = "fld_no_calc";
            fld_no_calc.Size = new Size(66, 21);
            fld_no_calc.TabIndex = 14;
            fld_no_calc.Text = "NoCalc";
            fld_no_calc.UseVisualStyleBackColor = true;
            // 
            // fld_auto_number
            // 
            fld_auto_number.AutoSize = true;
            fld_auto_number.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_auto_number.Location = new Point(200, 223);
            fld_auto_number.Name = "fld_auto_number";
            fld_auto_number.Size = new Size(95, 21);
            fld_auto_number.TabIndex = 15;
            fld_auto_number.Text = "AutoNumber";
            fld_auto_number.UseVisualStyleBackColor = true;
            // 
            // fld_web_only
            // 
            fld_web_only.AutoSize = true;
            fld_web_only.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_web_only.Location = new Point(103, 250);
            fld_web_only.Name = "fld_web_only";
            fld_web_only.Size = new Size(74, 21);
            fld_web_only.TabIndex = 16;
            fld_web_only.Text = "WebOnly";
            fld_web_only.UseVisualStyleBackColor = true;
            // 
            // fld_multi_val
            // 
            fld_multi_val.AutoSize = true;
            fld_multi_val.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_multi_val.Location = new Point(200, 250);
            fld_multi_val.Name = "fld_multi_val";
            fld_multi_val.Size = new Size(74, 21);
            fld_multi_val.TabIndex = 17;
            fld_multi_val.Text = "MultiVal";
            fld_multi_val.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            label8.Location = new Point(400, 9);
            label8.Margin = new Padding(4, 0, 4, 0);
            label8.Name = "label8";
            label8.Size = new Size(56, 17);
            label8.TabIndex = 18;
            label8.Text = "TxtType";
            // 
            // fld_txt_type
            // 
            fld_txt_type.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_txt_type.Location = new Point(497, 6);
            fld_txt_type.Margin = new Padding(4, 3, 4, 3);
            fld_txt_type.Name = "fld_txt_type";
            fld_txt_type.Size = new Size(250, 25);
            fld_txt_type.TabIndex = 19;
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            label9.Location = new Point(400, 40);
            label9.Margin = new Padding(4, 0, 4, 0);
            label9.Name = "label9";
            label9.Size = new Size(48, 17);
            label9.TabIndex = 20;
            label9.Text = "TxtApp";
            // 
            // fld_txt_app
            // 
            fld_txt_app.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_txt_app.Location = new Point(497, 37);
            fld_txt_app.Margin = new Padding(4, 3, 4, 3);
            fld_txt_app.Name = "fld_txt_app";
            fld_txt_app.Size = new Size(250, 25);
            fld_txt_app.TabIndex = 21;
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            label10.Location = new Point(400, 71);
            label10.Margin = new Padding(4, 0, 4, 0);
            label10.Name = "label10";
            label10.Size = new Size(56, 17);
            label10.TabIndex = 22;
            label10.Text = "TxtList";
            // 
            // fld_txt_list
            // 
            fld_txt_list.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_txt_list.Location = new Point(497, 68);
            fld_txt_list.Margin = new Padding(4, 3, 4, 3);
            fld_txt_list.Name = "fld_txt_list";
            fld_txt_list.Size = new Size(250, 25);
            fld_txt_list.TabIndex = 23;
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            label11.Location = new Point(400, 102);
            label11.Margin = new Padding(4, 0, 4, 0);
            label11.Name = "label11";
            label11.Size = new Size(48, 17);
            label11.TabIndex = 24;
            label11.Text = "TxtObj";
            // 
            // fld_txt_obj
            // 
            fld_txt_obj.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_txt_obj.Location = new Point(497, 99);
            fld_txt_obj.Margin = new Padding(4, 3, 4, 3);
            fld_txt_obj.Name = "fld_txt_obj";
            fld_txt_obj.Size = new Size(250, 25);
            fld_txt_obj.TabIndex = 25;
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            label12.Location = new Point(400, 133);
            label12.Margin = new Padding(4, 0, 4, 0);
            label12.Name = "label12";
            label12.Size = new Size(56, 17);
            label12.TabIndex = 26;
            label12.Text = "TxtCode";
            // 
            // fld_txt_code
            // 
            fld_txt_code.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_txt_code.Location = new Point(497, 130);
            fld_txt_code.Margin = new Padding(4, 3, 4, 3);
            fld_txt_code.Name = "fld_txt_code";
            fld_txt_code.Size = new Size(250, 25);
            fld_txt_code.TabIndex = 27;
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            label13.Location = new Point(400, 164);
            label13.Margin = new Padding(4, 0, 4, 0);
            label13.Name = "label13";
            label13.Size = new Size(56, 17);
            label13.TabIndex = 28;
            label13.Text = "TxtText";
            // 
            // fld_txt_text
            // 
            fld_txt_text.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_txt_text.Location = new Point(497, 161);
            fld_txt_text.Margin = new Padding(4, 3, 4, 3);
            fld_txt_text.Name = "fld_txt_text";
            fld_txt_text.Size = new Size(250, 25);
            fld_txt_text.TabIndex = 29;
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            label14.Location = new Point(400, 195);
            label14.Margin = new Padding(4, 0, 4, 0);
            label14.Name = "label14";
            label14.Size = new Size(48, 17);
            label14.TabIndex = 30;
            label14.Text = "RefApp";
            // 
            // fld_ref_app
            // 
            fld_ref_app.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_ref_app.Location = new Point(497, 192);
            fld_ref_app.Margin = new Padding(4, 3, 4, 3);
            fld_ref_app.Name = "fld_ref_app";
            fld_ref_app.Size = new Size(250, 25);
            fld_ref_app.TabIndex = 31;
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            label15.Location = new Point(400, 226);
            label15.Margin = new Padding(4, 0, 4, 0);
            label15.Name = "label15";
            label15.Size = new Size(48, 17);
            label15.TabIndex = 32;
            label15.Text = "RefTab";
            // 
            // fld_ref_tab
            // 
            fld_ref_tab.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_ref_tab.Location = new Point(497, 223);
            fld_ref_tab.Margin = new Padding(4, 3, 4, 3);
            fld_ref_tab.Name = "fld_ref_tab";
            fld_ref_tab.Size = new Size(250, 25);
            fld_ref_tab.TabIndex = 33;
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            label16.Location = new Point(400, 257);
            label16.Margin = new Padding(4, 0, 4, 0);
            label16.Name = "label16";
            label16.Size = new Size(48, 17);
            label16.TabIndex = 34;
            label16.Text = "RefFld";
            // 
            // fld_ref_fld
            // 
            fld_ref_fld.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            fld_ref_fld.Location = new Point(497, 254);
            fld_ref_fld.Margin = new Padding(4, 3, 4, 3);
            fld_ref_fld.Name = "fld_ref_fld";
            fld_ref_fld.Size = new Size(250, 25);
            fld_ref_fld.TabIndex = 35;
            // 
            // DesDbCmmField_Edit
            // 
            Controls.Add(panel1);
            Controls.Add(flowLayoutPanel1);
            Margin = new Padding(4, 3, 4, 3);
            Name = "DesDbCmmField_Edit";
            Size = new Size(800, 340);
            flowLayoutPanel1.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
