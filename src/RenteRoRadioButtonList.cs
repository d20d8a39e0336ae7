/*
 * Shows each item as an auto-sized RadioButton in a docked TableLayoutPanel. ObjectCollection
 * keeps the plain list of values and forwards every change to the owner's internal Add, Insert,
 * Remove, RemoveAt, Clear and Replace, so that button positions in the panel line up with list
 * positions. SelectedIndex, Replace and RemoveAt rely on that match and index straight into the
 * panel's children. Columns and item changes end in SetStyle, which rebuilds equal percentage row
 * and column styles. TextAlign, Appearance, CheckAlign and FlatStyle are stored for new buttons
 * and also pushed to existing ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace LorvoTro
{
    [ToolboxBitmap(typeof(RadioButton))]
    [DefaultProperty("Items")]
    public class RenteRoRadioButtonList : ListControl
    {
        /// <summary>
        /// Holds one RadioButton per item, in item order; every child is cast to RadioButton
        /// elsewhere.
        /// </summary>
        private TableLayoutPanel _table;
        private ObjectCollection _items;
        private ContentAlignment _textAlign;
        private Appearance _appearance;
        private ContentAlignment _checkAlign = ContentAlignment.MiddleLeft;
        private FlatStyle _flatStyle = FlatStyle.Standard;

        /// <summary>
        /// InitializeComponent must run first because it creates the panel that Controls.Add and
        /// every property here use. Items is assigned last.
        /// </summary>
        public RenteRoRadioButtonList()
        {
            InitializeComponent();
            Controls.Add(_table);
            Items = new ObjectCollection(this);
        }

        /// <summary>
        /// The panel starts with one auto-sized column and one row. TextAlign is set after the
        /// panel exists because its setter walks the panel's children.
        /// </summary>
        private void InitializeComponent()
        {
            _table = new TableLayoutPanel();
            _table.ColumnCount = 1;
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            _table.Name = "tableLayoutPanel1";
            _table.RowCount = 1;
            _table.RowStyles.Add(new RowStyle(SizeType.AutoSize));

            TextAlign = ContentAlignment.MiddleCenter;

            _table.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Does nothing, so buttons are created only through the Items collection.
        /// </summary>
        protected override void SetItemsCore(IList items)
        {

        }

        /// <summary>
        /// Content serialization makes the designer write the individual items into generated code
        /// instead of replacing the collection object.
        /// </summary>
        [Editor("LorvoTro.ListControlKeyValueCollectionEditor", typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("RadioButtonList")]
        public ObjectCollection Items
        {
            get { return _items; }
            private set { _items = value; }
        }

        /// <summary>
        /// Rows are the item count divided by columns, rounded up. For example, 7 items in 3
        /// columns gives 7/3 = 2, and since 6 &lt; 7 the result is 3 rows. With no items or zero
        /// columns, one row is kept.
        /// </summary>
        [Category("RadioButtonList")]
        public int Columns
        {
            get { return _table.ColumnCount; }
            set
            {
                _table.ColumnCount = value;
                int rows = 1;
                if (Items.Count > 0 && _table.ColumnCount > 0)
                {
                    rows = Items.Count / _table.ColumnCount;
                    if (Items.Count > _table.ColumnCount * rows)
                    {
                        rows += 1;
                    }
                }
                _table.RowCount = rows;
                SetStyle(true);
            }
        }

        [DefaultValue(TableLayoutPanelCellBorderStyle.None)]
        [Category("RadioButtonList")]
        public TableLayoutPanelCellBorderStyle CellBorderStyle
        {
            get { return _table.CellBorderStyle; }
            set { _table.CellBorderStyle = value; }
        }

        /// <summary>
        /// The alignment becomes each button's Anchor within its cell: edges it names pin the
        /// button to those sides, and MiddleCenter, with no anchor, centres it.
        /// </summary>
        [DefaultValue(ContentAlignment.MiddleCenter)]
        [Category("RadioButtonList")]
        public ContentAlignment TextAlign
        {
            get { return _textAlign; }
            set
            {
                _textAlign = value;
                AnchorStyles style = GetStyle(value);
                foreach (Control item in _table.Controls)
                {
                    item.Anchor = style;
                }
            }
        }

        /// <summary>
        /// Any value not listed maps to None, which centres the button.
        /// </summary>
        private AnchorStyles GetStyle(ContentAlignment value)
        {
            if (value == ContentAlignment.BottomCenter)
            {
                return AnchorStyles.Bottom;
            }
            if (value == ContentAlignment.BottomLeft)
            {
                return AnchorStyles.Bottom | AnchorStyles.Left;
            }
            if (value == ContentAlignment.BottomRight)
            {
                return AnchorStyles.Bottom | AnchorStyles.Right;
            }
            if (value == ContentAlignment.MiddleCenter)
            {
                return AnchorStyles.None;
            }
            if (value == ContentAlignment.MiddleLeft)
            {
                return AnchorStyles.Left;
            }
            if (value == ContentAlignment.MiddleRight)
            {
                return AnchorStyles.Right;
            }
            if (value == ContentAlignment.TopCenter)
            {
                return AnchorStyles.Top;
            }
            if (value == ContentAlignment.TopLeft)
            {
                return AnchorStyles.Top | AnchorStyles.Left;
            }
            if (value == ContentAlignment.TopRight)
            {
                return AnchorStyles.Top | AnchorStyles.Right;
            }
            return AnchorStyles.None;
        }

        /// <summary>
        /// Items.Count already includes the new value, because the collection updates its list
        /// first. With 2 columns and 1 row, the third item gives 3 &gt; 2, so a second row is
        /// added.
        /// </summary>
        internal RadioButton Add(object value)
        {
            if (Items.Count > _table.ColumnCount * _table.RowCount)
            {
                _table.RowCount += 1;
            }
            // The value must not be null, because its ToString becomes the caption; Tag keeps the
            // value itself for Remove.
            var rb = new RadioButton();
            rb.Tag = value;
            rb.Text = value.ToString();
            rb.AutoSize = true;
            // New buttons take the current TextAlign anchor, Appearance, CheckAlign and FlatStyle.
            rb.Anchor = GetStyle(_textAlign);
            rb.Appearance = _appearance;
            rb.CheckAlign = _checkAlign;
            rb.FlatStyle = _flatStyle;
            // Column and row -1 let the panel put the button in its next free cell.
            _table.Controls.Add(rb, -1, -1);
            SetStyle(true);
            return rb;
        }

        internal void Remove(object value)
        {
            // Tag is compared with Equals, as the list removes, so a boxed value is found too.
            // Only the first match is removed.
            foreach (RadioButton control in _table.Controls)
            {
                if (Equals(control.Tag, value))
                {
                    _table.Controls.Remove(control);
                    break;
                }
            }
            SetStyle(true);
        }

        /// <summary>
        /// Add appends the button, then SetChildIndex moves it to the list position. For example,
        /// A, B plus Insert(0, C) gives A, B, C and then C, A, B.
        /// </summary>
        internal void Insert(int index, object value)
        {
            RadioButton ctrl = Add(value);
            _table.Controls.SetChildIndex(ctrl, index);
            SetStyle(true);
        }

        internal void RemoveAt(int index)
        {
            // An index outside the panel's children throws here.
            _table.Controls.RemoveAt(index);
            SetStyle(true);
        }

        internal void Clear()
        {
            _table.Controls.Clear();
            SetStyle(true);
        }
        
        /// <summary>
        /// Out-of-range indexes are ignored; the button keeps its checked state and styles, and
        /// only its value and caption change.
        /// </summary>
        internal void Replace(int index, object value)
        {
            if (index >= 0 && index < _table.Controls.Count)
            {
                RadioButton ctrl = (RadioButton)_table.Controls[index];
                ctrl.Tag = value;
                ctrl.Text = value.ToString();
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Weights are recomputed for the new size without forcing an immediate refresh.
            SetStyle(false);
        }

        private void SetStyle(bool refresh = true)
        {
            // Every column gets the same weight, panel width / columns, and every row gets panel
            // height / rows. Equal percentage weights split the space evenly, so 300 wide with 3
            // columns gives each column a third.
            // With no columns there are no column styles, and no weight to compute.
            int columnWidth = Columns > 0 ? _table.Width/Columns : 0;
            // Needs no zero guard, because the row count starts at 1, the Columns setter never
            // goes below 1 and Add only increases it.
            int rowHeight = _table.Height / _table.RowCount;
            _table.ColumnStyles.Clear();
            _table.RowStyles.Clear();
            for (int i = 0; i < _table.ColumnCount; i++)
            {
                _table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, columnWidth));
            }
            for (int i = 0; i < _table.RowCount; i++)
            {
                _table.RowStyles.Add(new RowStyle(SizeType.Percent, rowHeight));
            }
            if (refresh)
            {
                _table.Refresh();
            }
        }

        /// <summary>
        /// The value is stored for buttons created later and applied at once to existing ones;
        /// CheckAlign and FlatStyle work the same way.
        /// </summary>
        [DefaultValue(Appearance.Normal)]
        [Category("RadioButtonList")]
        public Appearance Appearance
        {
            get { return _appearance; }
            set
            {
                _appearance = value;
                foreach (RadioButton item in _table.Controls)
                {
                    item.Appearance = value;
                }
            }
        }

        [DefaultValue(ContentAlignment.MiddleLeft)]
        [Category("RadioButtonList")]
        public ContentAlignment CheckAlign
        {
            get { return _checkAlign; }
            set
            {
                _checkAlign = value;
                foreach (RadioButton item in _table.Controls)
                {
                    item.CheckAlign = value;
                }
            }
        }

        [DefaultValue(FlatStyle.Standard)]
        [Category("RadioButtonList")]
        public FlatStyle FlatStyle
        {
            get { return _flatStyle; }
            set
            {
                _flatStyle = value;
                foreach (RadioButton item in _table.Controls)
                {
                    item.FlatStyle = value;
                }
            }
        }

        /// <summary>
        /// Does nothing, because Replace already updates a changed item's caption directly.
        /// </summary>
        protected override void RefreshItem(int index)
        {

        }

        [DefaultValue(-1)]
        [Category("RadioButtonList")]
        public override int SelectedIndex
        {
            // Returns the position of the first checked button in child order, or -1 when none is
            // checked or the list is empty.
            get
            {
                for (int i = 0; i < _table.Controls.Count; i++)
                {
                    if (((RadioButton)_table.Controls[i]).Checked)
                    {
                        return i;
                    }
                }
                return -1;
            }
            set
            {
                // Checking one button unchecks its siblings in the same panel through the radio
                // button's auto-check behaviour. Out-of-range values, including -1, leave the
                // selection as it is.
                if (value >= 0 && value < _table.Controls.Count)
                {
                    ((RadioButton)_table.Controls[value]).Checked = true;
                }
            }
        }

        /// <summary>
        /// Mirrors the values in a list and reports every change to the owner; ListBindable(false)
        /// marks it as not usable as a data source.
        /// </summary>
        [ListBindable(false)]
        public class ObjectCollection : IList
        {
            private RenteRoRadioButtonList _owner;
            private List<object> _list;

            public ObjectCollection(RenteRoRadioButtonList owner)
            {
                _list = new List<object>();
                _owner = owner;
            }

            /// <summary>
            /// The list is updated before the owner so that Add's row check counts the new value.
            /// The returned index is the new last position, for example 2 for the third item.
            /// </summary>
            public int Add(object value)
            {
                _list.Add(value);
                _owner.Add(value);
                return _list.Count - 1;
            }

            public void Clear()
            {
                _list.Clear();
                _owner.Clear();
            }

            public bool Contains(object value)
            {
                return _list.Contains(value);
            }

            public int IndexOf(object value)
            {
                return _list.IndexOf(value);
            }

            /// <summary>
            /// The list is updated first for the same reason as in Add; the owner then moves the
            /// new button to the same index.
            /// </summary>
            public void Insert(int index, object value)
            {
                _list.Insert(index, value);
                _owner.Insert(index, value);
            }

            public bool IsFixedSize
            {
                get { return false; }
            }

            public bool IsReadOnly
            {
                get { return false; }
            }

            /// <summary>
            /// Both the owner and the list remove the first entry that is Equal to the value, so
            /// the same position leaves each.
            /// </summary>
            public void Remove(object value)
            {
                _owner.Remove(value);
                _list.Remove(value);
            }

            public void RemoveAt(int index)
            {
                // The owner goes first, so an out-of-range index throws from the panel before the
                // list changes, and both stay the same length.
                _owner.RemoveAt(index);
                _list.RemoveAt(index);
            }

            public object this[int index]
            {
                get
                {
                    return _list[index];
                }
                // Out-of-range indexes are ignored on set, while the getter lets the list throw.
                set
                {
                    if (index >= 0 && index < _list.Count)
                    {
                        _list[index] = value;
                        _owner.Replace(index, value);
                    }
                }
            }

            public void CopyTo(Array array, int index)
            {

            }

            public int Count
            {
                get { return _list.Count; }
            }

            public bool IsSynchronized
            {
                get { return false; }
            }

            public object SyncRoot
            {
                get { return ((ICollection)_list).SyncRoot; }
            }

            /// <summary>
            /// Enumerates the stored values, not the buttons.
            /// </summary>
            public IEnumerator GetEnumerator()
            {
                return _list.GetEnumerator();
            }
        }
    }
}
