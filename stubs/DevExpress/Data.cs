// Stand-in for the DevExpress WinForms controls (outside code that cannot be had here): data and summary types.
using System;
using System.Drawing;
using DevExpress.Data;

namespace DevExpress.Data
{
    public enum CustomSummaryProcess { Start, Calculate, Finalize }

    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }

    /// <summary>
    /// Unlike DevExpress's CustomSummaryEventArgs, these args have no FieldValue. A handler here
    /// must read each row's values itself, using RowHandle and the sending view.
    /// </summary>
    public class CustomSummaryEventArgs : EventArgs
    {
        public object Item { get; set; }
        public CustomSummaryProcess SummaryProcess { get; set; }
        public int RowHandle { get; set; }
        public object TotalValue { get; set; }
    }

    public delegate void CustomSummaryEventHandler(object sender, CustomSummaryEventArgs e);
}

namespace DevExpress.Utils
{
    public class AppearanceObject
    {
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
    }
}

namespace DevExpress.XtraGrid
{
    public class GridSummaryItem
    {
        public SummaryItemType SummaryType { get; set; } = SummaryItemType.None;
        public string FieldName { get; set; }
        public string DisplayFormat { get; set; }
        public object Tag { get; set; }
        public object SummaryValue { get; internal set; }

        internal string FormatValue()
        {
            object value = SummaryValue;
            if (value == null || value is DBNull)
                return "";
            if (string.IsNullOrEmpty(DisplayFormat))
                return value.ToString();
            return string.Format(DisplayFormat.Contains("{") ? DisplayFormat : "{0:" + DisplayFormat + "}", value);
        }
    }

    public class GridColumnSummaryItem : GridSummaryItem
    {
        public GridColumnSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat, object tag)
        {
            SummaryType = summaryType;
            FieldName = fieldName;
            DisplayFormat = displayFormat;
            Tag = tag;
        }
    }
}
