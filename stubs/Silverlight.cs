// Stand-in for the Silverlight runtime and browser plug-in, which can't be had here: only the
// members the application calls. Application.Run does the plug-in's part on a text console.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Controls;
using System.Xml.Linq;

namespace System.Windows
{
  public class Application
  {
    public event EventHandler<StartupEventArgs> Startup;
    public event EventHandler Exit;
    public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

    public UIElement RootVisual { get; set; }

    public static void LoadComponent(object component, Uri resourceLocator)
    {
      // "/Assembly;component/File.xaml"
      string[] parts = resourceLocator.OriginalString.Split('/', ';');
      Assembly assembly = Assembly.Load(parts[1]);
      Build(component, XElement.Load(assembly.GetManifestResourceStream(parts[3])), component, assembly);
    }

    /// <summary>
    /// Unlike Silverlight, which applies every attribute in the XAML, this stub only sets x:Name
    /// fields, attaches event handlers and creates child elements; it ignores all other attributes.
    /// </summary>
    static void Build(object component, XElement element, object target, Assembly assembly)
    {
      foreach (XAttribute attribute in element.Attributes())
      {
        EventInfo handler = target.GetType().GetEvent(attribute.Name.LocalName);
        if (attribute.Name == XName.Get("Name", "http://schemas.microsoft.com/winfx/2006/xaml"))
        {
          component.GetType().GetField(attribute.Value, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, target);
        }
        else if (handler != null)
        {
          handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, component, attribute.Value));
        }
      }
      foreach (XElement child in element.Elements())
      {
        string ns = child.Name.NamespaceName;
        // Property elements such as Application.Resources are skipped.
        if (child.Name.LocalName.Contains("."))
        {
          continue;
        }
        UIElement item = (UIElement)Activator.CreateInstance(ns.StartsWith("clr-namespace:")
          ? assembly.GetType(ns.Substring(14) + "." + child.Name.LocalName)
          : typeof(Grid).Assembly.GetType("System.Windows.Controls." + child.Name.LocalName));
        Panel panel = target as Panel;
        if (panel != null)
        {
          panel.Children.Add(item);
        }
        else
        {
          ((UserControl)target).Content = item;
        }
        Build(component, child, item, assembly);
      }
    }

    public void Run(TextReader input, TextWriter output)
    {
      Step(delegate { if (Startup != null) Startup(this, new StartupEventArgs()); });
      Step(delegate { RootVisual.OnLoaded(); });
      Step(delegate { RootVisual.Draw(output); });
      string line;
      while ((line = input.ReadLine()) != null)
      {
        Step(delegate { RootVisual.Click(line); });
        Step(delegate { RootVisual.Draw(output); });
      }
      Step(delegate { if (Exit != null) Exit(this, EventArgs.Empty); });
    }

    // Runs one step, then what it queued on the dispatcher, each inside the plug-in's catch.
    void Step(Action step)
    {
      Queue<Action> queue = Deployment.Current.Dispatcher.Queue;
      queue.Enqueue(step);
      while (queue.Count > 0)
      {
        try
        {
          queue.Dequeue()();
        }
        catch (Exception exception)
        {
          ApplicationUnhandledExceptionEventArgs e = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = exception };
          if (UnhandledException != null)
          {
            UnhandledException(this, e);
          }
          // Unlike the Silverlight plug-in, which reports an unhandled exception itself, this stub
          // rethrows it to the caller of Run when no handler sets Handled.
          if (!e.Handled)
          {
            throw;
          }
        }
      }
    }
  }

  public class StartupEventArgs : EventArgs
  {
  }

  public class ApplicationUnhandledExceptionEventArgs : EventArgs
  {
    public Exception ExceptionObject { get; set; }
    public bool Handled { get; set; }
  }

  public class RoutedEventArgs : EventArgs
  {
  }

  public class Deployment
  {
    public static readonly Deployment Current = new Deployment();
    public readonly Threading.Dispatcher Dispatcher = new Threading.Dispatcher();
  }

  public class UIElement
  {
    internal virtual IEnumerable<UIElement> Elements()
    {
      return new UIElement[0];
    }

    internal virtual void OnLoaded()
    {
      foreach (UIElement element in Elements())
      {
        element.OnLoaded();
      }
    }

    internal virtual void Draw(TextWriter output)
    {
      foreach (UIElement element in Elements())
      {
        element.Draw(output);
      }
    }

    internal virtual void Click(string line)
    {
      foreach (UIElement element in Elements())
      {
        element.Click(line);
      }
    }
  }

  public class FrameworkElement : UIElement
  {
    public event EventHandler<RoutedEventArgs> Loaded;

    internal override void OnLoaded()
    {
      base.OnLoaded();
      if (Loaded != null)
      {
        Loaded(this, new RoutedEventArgs());
      }
    }
  }
}

namespace System.Windows.Threading
{
  public class Dispatcher
  {
    internal readonly Queue<Action> Queue = new Queue<Action>();

    /// <summary>
    /// Unlike Silverlight, whose BeginInvoke returns a DispatcherOperation and runs the action
    /// later on the UI thread, this stub returns nothing and only queues the action, which
    /// Application.Step runs after the current step.
    /// </summary>
    public void BeginInvoke(Action action)
    {
      Queue.Enqueue(action);
    }
  }
}

namespace System.Windows.Controls
{
  public class UserControl : FrameworkElement
  {
    public UIElement Content { get; set; }

    internal override IEnumerable<UIElement> Elements()
    {
      return new UIElement[] { Content };
    }
  }

  public class Panel : FrameworkElement
  {
    public readonly List<UIElement> Children = new List<UIElement>();

    internal override IEnumerable<UIElement> Elements()
    {
      return Children;
    }
  }

  public class Grid : Panel
  {
  }
}

namespace System.Windows.Data
{
  public class Binding
  {
    public Binding(string path)
    {
      Path = path;
    }

    public string Path { get; private set; }

    // Reads the path off an object: "Name", or "TemplateValues[1]" with "1" as the indexer's key.
    internal object Read(object source)
    {
      string[] parts = Path.Split('[', ']');
      object value = source.GetType().GetProperty(parts[0]).GetValue(source, null);
      if (parts.Length > 1)
      {
        value = value.GetType().GetProperty("Item").GetValue(value, new object[] { parts[1] });
      }
      return value;
    }
  }
}

namespace System.Windows.Browser
{
  public static class HtmlPage
  {
    public static readonly HtmlWindow Window = new HtmlWindow();
  }

  public class HtmlWindow
  {
    // The page's console is standard error.
    public void Eval(string code)
    {
      Console.Error.WriteLine(code);
    }
  }
}
