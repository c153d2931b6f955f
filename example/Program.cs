using System;

namespace Example
{
  class Program
  {
    static void Main()
    {
      // Does the plug-in's part: starts the application on the console.
      new SilverlightApplication27.App().Run(Console.In, Console.Out);
    }
  }
}
