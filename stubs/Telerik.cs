// Stand-in for Telerik's RadTreeListView, which no registry here serves: only the members the
// application calls, drawn as text by the Silverlight stand-in. A click is a row's number.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Data;

namespace Telerik.Windows.Controls
{
  public class RadTreeListView : FrameworkElement
  {
    private IEnumerable itemsSource;
    private HashSet<object> expanded = new HashSet<object>();
    public readonly List<GridViewDataColumn> Columns = new List<GridViewDataColumn>();
    public readonly List<TreeListViewTableDefinition> ChildTableDefinitions = new List<TreeListViewTableDefinition>();

    public event EventHandler<GridView.RowCancelEventArgs> RowIsExpandedChanging;

    public IEnumerable ItemsSource
    {
      get { return itemsSource; }
      // Unlike Telerik's control, which accepts null to clear its rows, this stub throws on a null
      // source, because it reads the column properties from the source's first generic type
      // argument.
      set
      {
        itemsSource = value;
        // Like AutoGenerateColumns, one column for each property that reads as text.
        foreach (PropertyInfo property in value.GetType().GetGenericArguments()[0].GetProperties())
        {
          if (typeof(IConvertible).IsAssignableFrom(property.PropertyType))
          {
            GridViewDataColumn column = new GridViewDataColumn();
            column.Header = property.Name;
            column.DataMemberBinding = new Binding(property.Name);
            Columns.Add(column);
          }
        }
      }
    }

    private List<RadRowItem> AddRows(IEnumerable items, int level, List<RadRowItem> rows)
    {
      foreach (object item in items)
      {
        RadRowItem row = new RadRowItem();
        row.Item = item;
        row.Level = level;
        rows.Add(row);
        if (expanded.Contains(item))
        {
          AddRows((IEnumerable)ChildTableDefinitions[0].ItemsSource.Read(item), level + 1, rows);
        }
      }
      return rows;
    }

    internal override void Draw(TextWriter output)
    {
      List<RadRowItem> rows = AddRows(itemsSource, 0, new List<RadRowItem>());
      output.Write("#");
      foreach (GridViewDataColumn column in Columns)
      {
        output.Write("\t" + column.Header);
      }
      for (int i = 0; i < rows.Count; i++)
      {
        output.WriteLine();
        output.Write(i + new string(' ', 2 * rows[i].Level) + (expanded.Contains(rows[i].Item) ? "-" : "+"));
        foreach (GridViewDataColumn column in Columns)
        {
          output.Write("\t" + column.DataMemberBinding.Read(rows[i].Item));
        }
      }
      output.WriteLine();
    }

    internal override void Click(string line)
    {
      List<RadRowItem> rows = AddRows(itemsSource, 0, new List<RadRowItem>());
      int index;
      if (int.TryParse(line, out index) && index >= 0 && index < rows.Count)
      {
        GridView.RowCancelEventArgs e = new GridView.RowCancelEventArgs();
        e.Row = rows[index];
        if (RowIsExpandedChanging != null)
        {
          RowIsExpandedChanging(this, e);
        }
        if (!e.Cancel && !expanded.Remove(e.Row.Item))
        {
          expanded.Add(e.Row.Item);
        }
      }
    }
  }

  public class GridViewDataColumn
  {
    public object Header { get; set; }
    public Binding DataMemberBinding { get; set; }
  }

  public class RadRowItem
  {
    public object Item { get; set; }
    internal int Level;
  }

  public class TreeListViewTableDefinition
  {
    public Binding ItemsSource { get; set; }
  }
}

namespace Telerik.Windows.Controls.GridView
{
  public class RowCancelEventArgs : CancelEventArgs
  {
    public RadRowItem Row { get; set; }
  }
}
