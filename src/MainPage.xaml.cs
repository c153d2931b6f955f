/*
 * Shows a tree list of folders whose rows gain children on demand and whose extra columns come
 * from a name table. On load, the page fills the list with ten parent folders, binds each row's
 * Items as its child rows, hands the template names to the list and builds one column per name.
 * Each column binds to the folder's TemplateValues under the same key, so the keys of
 * TemplateNames and TemplateValues must match. Expanding a row with no children adds ten children
 * named AA0 to AA9.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls;

namespace SilverlightApplication27
{
  public partial class MainPage : UserControl
  {
    public MainPage()
    {
      InitializeComponent();
    }

    private void LayoutRoot_Loaded(object sender, RoutedEventArgs e)
    {
      var vm = new FolderListViewModel();
      RadTreeListView1.ItemsSource = vm.Items;
      // Each row's Items collection becomes its child rows, so children added later by
      // LoadChildren appear under that row.
      RadTreeListView1.ChildTableDefinitions.Add(new TreeListViewTableDefinition { ItemsSource = new System.Windows.Data.Binding("Items") });
      RadTreeListView1.TemplateFields = vm.TemplateNames;
      // TemplateFields must be set before AddColumns, which enumerates it.
      RadTreeListView1.AddColumns();
    }

    private void RadTreeListView1_RowIsExpandedChanging(object sender, Telerik.Windows.Controls.GridView.RowCancelEventArgs e)
    {
      var item = ((RadRowItem)e.Row).Item as FolderViewModel;
      // Children load only when the folder has none, so expanding the same row again does not add
      // another ten.
      if (item != null && item.Items.Count() == 0)
      {
        item.LoadChildren();
      }
    }
  }

  public class FolderListViewModel
  {
    private ObservableCollection<FolderViewModel> _items;

    public FolderListViewModel()
    {
      ObservableCollection<FolderViewModel> coll = new ObservableCollection<FolderViewModel>();
      for (int i = 0; i < 10; i++)
      {
        coll.Add(new FolderViewModel("Parent" + i.ToString(), false));
      }
      Items = coll;
    }
    /// <summary>
    /// Gets or sets the Items.
    /// </summary>
    public ObservableCollection<FolderViewModel> Items
    {
      get { return _items; }
      set { _items = value; }
    }

    /// <summary>
    /// Returns a new dictionary on each read, keyed like TemplateValues.
    /// </summary>
    public Dictionary<string, string> TemplateNames
    {
      get
            {
              Dictionary<string, string> templateNames = new Dictionary<string, string>();
              templateNames.Add("1", "Email");
              templateNames.Add("2", "Gender");
              templateNames.Add("3", "DOB");
              return templateNames;
            }
    }
  }

  public class FolderViewModel
  {
    private string name;
    private bool isEmpty;
    private ObservableCollection<FolderViewModel> items;

    public FolderViewModel(string name , bool IsEmpty)
    {
      this.Name = name;
      this.Items = new ObservableCollection<FolderViewModel>();
    }

    public string Name
    {
      get { return name; }
      private set { this.name = value; }
    }

    public bool IsEmpty
    {
      get { return isEmpty; }
      private set { this.isEmpty = value; }
    }

    /// <summary>
    /// Built anew on every read, with the same three entries for every folder; key "1" yields
    /// "hello@aaa" under the Email column.
    /// </summary>
    public Dictionary<string, string> TemplateValues
    {
      get
      {
        Dictionary<string, string> templateValues = new Dictionary<string, string>();
        templateValues.Add("1", "hello@aaa");
        templateValues.Add("2", "Male");
        templateValues.Add("3", "19821011");
        return templateValues;
      }
    }
    /// <summary>
    /// Gets or sets the Items.
    /// </summary>
    public ObservableCollection<FolderViewModel> Items
    {
      get { return items; }
      private set
      {
        items = value;
      }
    }

    public void LoadChildren()
    {
      for (int i = 0; i < 10; i++)
      {
        this.Items.Add(new FolderViewModel("AA" + i.ToString(), false));
      }
    }
  }
  
  public class ExtendedRadTreeListView : Telerik.Windows.Controls.RadTreeListView
  {
    private Dictionary<string, string> _templateFields;
    public Dictionary<string, string> TemplateFields
    {
      get { return _templateFields; }
      set { _templateFields = value; }
    }

    public void AddColumns()
    {
      foreach (KeyValuePair<string, string> entry in this.TemplateFields)
      {
        Telerik.Windows.Controls.GridViewDataColumn newColumn = new Telerik.Windows.Controls.GridViewDataColumn();
        newColumn.Header = entry.Value;
        // For entry ("2", "Gender") this gives a column headed Gender bound to path
        // TemplateValues[2], which reads "Male" from each folder.
        newColumn.DataMemberBinding = new System.Windows.Data.Binding(string.Format("TemplateValues[{0}]", entry.Key));
        this.Columns.Add(newColumn);
      }
    }
  }
}
