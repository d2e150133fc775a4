/*
 * Hosts a DataGridView and a search TextBox inside a caller-supplied Panel, stacking them below
 * any other controls already in that panel. Columns come from property expressions on T, and the
 * list given to SetDataSource is shown through a BindingSource. Each key release in the search box
 * filters that list against the registered search columns. Row entry and double-click pass the
 * first selected item to caller-set callbacks, and every handler is gated by the _EnableEvents
 * flag.
 */
using Galaxy.Core;
using System.Linq.Expressions;
using System.Reflection;

namespace lanvedor.dev.winbase;

public class MyGrid<T> {
    public DataGridView GridView { get; set; } = default!;
    public TextBox SrcBox { get; set; } = default!;
    public Panel Panel { get; set; } = default!;
    public List<string> SearchColumns { get; private set; } = new();
    public List<MyGridColumn> Columns { get; private set; } = new();
    public Action<T> OnDoubleClick = default!;
    public Action<T> OnRowChanged = default!;
    public List<T> Items { get; set; } = new();
    BindingSource _bs = new BindingSource();
    /// <summary>
    /// Stays false until the constructor has added both controls, and again while Refresh resets
    /// bindings, so events raised then skip the layout and the callbacks.
    /// </summary>
    bool _EnableEvents = false;
    public MyGrid(Panel panel, DataGridView gridView) {
        Panel = panel;
        Panel.Resize += Panel_Resize;
        GridView = gridView;
        GridView.AutoGenerateColumns = false;
        GridView.AllowUserToAddRows = false;
        GridView.AllowUserToDeleteRows = false;
        GridView.MultiSelect = true;
        GridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        GridView.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        GridView.RowTemplate.Height = 25;
        GridView.DoubleClick += GridView_DoubleClick;
        GridView.RowEnter += GridView_RowEnter;
        GridView.RowLeave += GridView_RowLeave;

        Panel.Controls.Add(GridView);

        SrcBox = new TextBox();
        SrcBox.BorderStyle = BorderStyle.FixedSingle;
        SrcBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        SrcBox.BackColor = System.Drawing.Color.LightYellow;
        SrcBox.KeyUp += SrcBox_KeyUp;
        Panel.Controls.Add(SrcBox);

        // Events are enabled only now, and the resize call lays the controls out once; before
        // this, Panel_Resize would have returned early.
        _EnableEvents = true;
        Panel_Resize(null, null);
    }

    /// <summary>
    /// Clears the selection, then selects the first row whose bound item is the same object
    /// reference as item and fires OnRowChanged through the row-enter handler. If no row matches,
    /// the selection stays empty and no callback runs.
    /// </summary>
    public void FocusItem(T item) {
        foreach (DataGridViewRow row in GridView.SelectedRows) {
            row.Selected = false;
        }

        for (int i = 0; i < this.GridView.RowCount; i++) {
            if (this.GridView.Rows[i].DataBoundItem == (object?)item) {
                this.GridView.Rows[i].Selected = true;
                GridView_RowEnter(null, null);
                return;
            }
        }
    }
    void GridView_RowLeave(object? sender, DataGridViewCellEventArgs e) {
        if (!_EnableEvents) return;
    }
    void GridView_RowEnter(object? sender, DataGridViewCellEventArgs e) {
        if (!_EnableEvents) return;
        if (OnRowChanged == null) return;
        // FirstOrDefault yields default(T) when nothing is selected, and that value is passed to
        // the callback unchanged.
        var m = GetSelectedItems().FirstOrDefault();
        OnRowChanged(m);
    }
    void SrcBox_KeyUp(object? sender, KeyEventArgs e) {
        if (!_EnableEvents) return;
        _refresh_data();
    }
    void GridView_DoubleClick(object? sender, EventArgs e) {
        if (!_EnableEvents) return;
        if (OnDoubleClick == null) return;
        var m = GetSelectedItems().FirstOrDefault();
        OnDoubleClick(m);
    }
    /// <summary>
    /// Example: a panel 300 high holding one other control 40 high puts the search box at y=40
    /// (height 36) and the grid at y=76 with height 224.
    /// </summary>
    void Panel_Resize(object? sender, EventArgs e) {
        if (!_EnableEvents) return;
        var coll = new List<Control>();
        foreach(Control ctrl in Panel.Controls) {
            if (ctrl == SrcBox) continue;
            if (ctrl == GridView) continue;
            coll.Add(ctrl);
        }

        int last_y = 0;
        foreach(var c in coll) {
            last_y += c.Height;
        }

        SrcBox.Top = last_y;
        SrcBox.Left = 0;
        SrcBox.Width = Panel.Width;
        SrcBox.Height = 36;
        last_y += SrcBox.Height;

        GridView.Top = last_y;
        GridView.Left = 0;
        GridView.Width = Panel.Width;
        GridView.Height = Panel.Height - last_y;
        last_y += GridView.Height;
    }
    /// <summary>
    /// Events are suppressed while the bindings reset, so rows re-entered during the rebind don't
    /// fire OnRowChanged.
    /// </summary>
    public void Refresh() {
        _EnableEvents = false;
        _bs.ResetBindings(false);
        _EnableEvents = true;
    }
    /// <summary>
    /// Only raises OnRowChanged for the given item and leaves the grid selection alone.
    /// </summary>
    public void Navigate(T item) {
        if (OnRowChanged != null) OnRowChanged(item);
    }

    public void AddColummn(Expression<Func<T, object>> fldExp, string? title = null, int width = 0) {
        var fld = fldExp.GetPropertyInfo();
        // Prop is looked up again by name on T, so the expression must name a public property of T
        // itself.
        var mcol = new MyGridColumn() {
            Name = fld.Name,
            Title = CoreFuncs.GetFirstNonEmptyString(new string[] { title!, fld.Name }),
            Width = width,
            Type = typeof(T),
            Prop = typeof(T).GetProperty(fld.Name)!
        };
        this.Columns.Add(mcol);
        var gridcol = _generate_column(mcol.Prop, mcol.Title, mcol.Width);
        this.GridView.Columns.Add(gridcol);
    }
    public void ProcessColumns() {
        //setting automatically
        foreach (DataGridViewColumn gcol in GridView.Columns) {
            // A column without a bound property takes it from its name with the prefix removed.
            if (gcol.DataPropertyName.IsInitial()) gcol.DataPropertyName = _get_fldname(gcol.Name);
            // Every grid column, including designer-made ones, ends up visible and read-only.
            gcol.Visible = true;
            gcol.ReadOnly = true;
        }
    }
    string _get_fldname(string name) {
        // Example: "col_Name" gives "Name", and "col2_Code" gives "Code". Columns made by
        // _generate_column already carry a DataPropertyName, so ProcessColumns doesn't pass them
        // here.
        if (name.XStartsWith("col_")) return name.Substring(4);
        else if (name.XStartsWith("col1_")) return name.Substring(5);
        else if (name.XStartsWith("col2_")) return name.Substring(5);
        else return name;
    }
    public List<T> GetSelectedItems() {
        var lst = new List<T>();
        foreach (DataGridViewRow row in GridView.SelectedRows.OfType<DataGridViewRow>()) {
            T itm = (T)(row.DataBoundItem);
            lst.Add(itm);
        }
        return lst;
    }
    /// <summary>
    /// Bool and nullable bool properties get checkbox cells, and every other type gets a text cell.
    /// </summary>
    static DataGridViewColumn _generate_column(PropertyInfo prop, string title, int width) {
        DataGridViewColumn ColumnLocal = new DataGridViewColumn();
        if (prop.PropertyType == typeof(string)) {
            ColumnLocal.CellTemplate = new DataGridViewTextBoxCell();
        }
        else if (prop.PropertyType == typeof(bool) || prop.PropertyType == typeof(bool?)) {
            ColumnLocal.CellTemplate = new DataGridViewCheckBoxCell();
        }
        else {
            ColumnLocal.CellTemplate = new DataGridViewTextBoxCell();
        }
        ColumnLocal.HeaderText = title;
        // The Guid suffix keeps names distinct when the same property is added twice.
        ColumnLocal.Name = "col_" + prop.Name + "_" + Guid.NewGuid().ToString();
        ColumnLocal.DataPropertyName = prop.Name;
        ColumnLocal.Visible = true;
        ColumnLocal.Width = width;
        ColumnLocal.ReadOnly = true;
        return ColumnLocal;
    }
    public void SetDataSource(List<T> items) {
        this.Items = items;
        _refresh_data();
    }
    public void AddSearchColumn(Expression<Func<T, Object>> fldExp) {
        var fld = fldExp.GetPropertyInfo();
        this.SearchColumns.Add(fld.Name);
    }
    void _refresh_data() {
        // Empty search text binds the whole Items list.
        if (SrcBox.Text.IsInitial()) {
            _set_datasource(this.Items);
            return;
        }

        var itemType = typeof(T);

        // Properties are matched by name against SearchColumns. If no search column is registered,
        // any non-empty search text leaves the grid with no rows.
        var prps = itemType.GetProperties().Where(x => this.SearchColumns.Contains(x.Name)).ToList();
        var src = new List<T>();

        foreach (var item in this.Items) {
            bool isfound = false;
            foreach (var prp in prps) {
                // Once one property matches, the rest are skipped, so each item is added at most
                // once.
                if (isfound) continue;
                var src_val = prp.GetValue(item, null);
                string src_val_str = Convert.ToString(src_val)!;
                if (src_val_str.XContains(SrcBox.Text)) {
                    src.Add(item);
                    isfound = true;
                }
            }
        }
        _set_datasource(src);
    }
    /// <summary>
    /// Filtering binds a new list here, and Items itself keeps the full, unfiltered set.
    /// </summary>
    void _set_datasource(List<T> list) {
        _bs.DataSource = list;
        GridView.DataSource = _bs;
    }
}
