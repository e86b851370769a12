// Stand-in for the DevExpress WinForms controls (outside code that cannot be had here): editors and buttons.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class SimpleButton : Button
    {
    }

    public class DropDownButton : Button
    {
        public ContextMenuStrip DropDownControl { get; set; }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // Any click raises Click and then shows the menu below the button. A DevExpress
            // DropDownButton opens its drop-down from the arrow part and raises Click only from
            // the main part.
            DropDownControl?.Show(this, new Point(0, Height));
        }
    }

    public class DateEdit : Control
    {
        readonly DateTimePicker picker =
            new DateTimePicker { Dock = DockStyle.Fill, Format = DateTimePickerFormat.Short };

        public DateEdit()
        {
            Controls.Add(picker);
            Size = new Size(120, picker.PreferredHeight);
        }

        public object EditValue
        {
            get { return picker.Value; }
            // Null or DBNull leaves the old date in place, and the getter always returns a
            // DateTime. A DevExpress DateEdit accepts null and shows an empty editor.
            set
            {
                if (value != null && !(value is DBNull))
                    picker.Value = Convert.ToDateTime(value);
            }
        }
    }

    public class TextEdit : TextBox
    {
    }

    public class LookUpEdit : ComboBox
    {
        readonly List<DataRow> rows = new List<DataRow>();
        int pickedIndex = -1;

        public LookUpEdit()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            Properties = new RepositoryItemLookUpEdit(this);
        }

        public RepositoryItemLookUpEdit Properties { get; }

        public event EventHandler EditValueChanged;

        public object EditValue
        {
            get { return ValueOf(SelectedIndex >= 0 && SelectedIndex < rows.Count ? rows[SelectedIndex] : null); }
            set
            {
                SelectedIndex = value == null || value is DBNull ? -1
                    : rows.FindIndex(r => Equals(ValueOf(r), value) || Equals(ValueOf(r)?.ToString(), $"{value}"));
            }
        }

        public override string Text
        {
            get { return SelectedIndex >= 0 ? Convert.ToString(Items[SelectedIndex]) : ""; }
            set { base.Text = value; }
        }

        object ValueOf(DataRow row)
        {
            string member = Properties.ValueMember;
            bool found = row != null && !string.IsNullOrEmpty(member) && row.Table.Columns.Contains(member);
            return found ? row[member] : null;
        }

        /// <summary>
        /// Every set of DataSource, ValueMember or DisplayMember rebuilds the list and clears the
        /// selection, so EditValue reads null afterwards. In DevExpress, EditValue survives such
        /// changes.
        /// </summary>
        internal void Refill()
        {
            SelectedIndex = -1;
            Items.Clear();
            rows.Clear();
            var table = Properties.DataSource as DataTable;
            if (table == null)
                return;
            string member = Properties.DisplayMember;
            bool hasMember = !string.IsNullOrEmpty(member) && table.Columns.Contains(member);
            foreach (DataRow row in table.Rows)
            {
                if (row.RowState == DataRowState.Deleted)
                    continue;
                rows.Add(row);
                Items.Add(Convert.ToString(hasMember ? row[member] : row[0]));
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (SelectedIndex == pickedIndex)
                return;
            pickedIndex = SelectedIndex;
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ComboBoxEdit : ComboBox
    {
        public ComboBoxEdit()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            Properties = new RepositoryItemComboBox(this);
        }

        public RepositoryItemComboBox Properties { get; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemLookUpEdit
    {
        readonly LookUpEdit owner;
        object dataSource;
        string valueMember;
        string displayMember;

        internal RepositoryItemLookUpEdit(LookUpEdit owner)
        {
            this.owner = owner;
        }

        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; owner.Refill(); }
        }

        public string ValueMember
        {
            get { return valueMember; }
            set { valueMember = value; owner.Refill(); }
        }

        public string DisplayMember
        {
            get { return displayMember; }
            set { displayMember = value; owner.Refill(); }
        }
    }

    public class RepositoryItemComboBox
    {
        readonly ComboBox owner;

        internal RepositoryItemComboBox(ComboBox owner)
        {
            this.owner = owner;
        }

        public ComboBox.ObjectCollection Items => owner.Items;
    }
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public class DXErrorProvider : ErrorProvider
    {
    }
}
