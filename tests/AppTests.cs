/*
 * Runs the whole application on text input and checks the last screen it drew: ten top-level rows
 * at start, row 3 with its ten indented children after three clicks on it, and a startup exception
 * reaching the page console.
 */
using System;
using System.IO;
using Xunit;

namespace SilverlightApplication27
{
  public class AppTests
  {
    // The last screen the application drew, a line a row.
    static string[] LastScreen(App app, string input)
    {
      StringWriter output = new StringWriter();
      app.Run(new StringReader(input), output);
      string text = output.ToString();
      // Each Draw begins with '#', so the text from the last '#' onward is the final screen; Trim
      // drops the closing newline.
      return text.Substring(text.LastIndexOf('#')).Trim().Split('\n');
    }

    [Fact]
    public void StartShowsTenParentsWithTheirTemplateValues()
    {
      string[] lines = LastScreen(new App(), "");
      Assert.Equal("#\tName\tIsEmpty\tEmail\tGender\tDOB", lines[0]);
      Assert.Equal(11, lines.Length);
      for (int i = 0; i < 10; i++)
      {
        Assert.Equal(i + "+\tParent" + i + "\tFalse\thello@aaa\tMale\t19821011", lines[i + 1]);
      }
    }

    [Fact]
    public void ExpandingARowAgainKeepsItsTenChildren()
    {
      string[] lines = LastScreen(new App(), "3\n3\n3\n");
      Assert.Equal(21, lines.Length);
      Assert.StartsWith("3-\tParent3\t", lines[4]);
      for (int i = 0; i < 10; i++)
      {
        // After row 3 opens, its children take numbers 4 to 13 with two spaces of indent, so
        // Parent4 moves down to number 14.
        Assert.StartsWith((i + 4) + "  +\tAA" + i + "\t", lines[i + 5]);
      }
      Assert.StartsWith("14+\tParent4\t", lines[15]);
    }

    [Fact]
    public void UnhandledErrorIsThrownOnThePage()
    {
      StringWriter page = new StringWriter();
      // The stub's HtmlWindow.Eval writes to standard error, so this sends the page's script into
      // the page writer.
      Console.SetError(page);
      App app = new App();
      app.Startup += delegate { throw new InvalidOperationException("no \"folders\""); };
      LastScreen(app, "");
      Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight Application no 'folders'", page.ToString());
    }
  }
}
