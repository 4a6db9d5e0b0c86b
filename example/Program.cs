using System;
using System.Collections.Generic;
using System.IO;
using torneTec.EIF;
using torneTec.EIF.Importer.Base;

namespace Example
{
  // Prints its own type, the location's path and the file's line count for each location it imports.
  public class LineCounter: Importer
  {
    public LineCounter( string type): base( type) { }

    //------------------------------------------------------------------------

    public override void ImportLocation( Container container, Location location, Container flags)
    {
      int _lines = 0;
      using( StreamReader _reader = new StreamReader( location.OpenStream( FileMode.Open)))
        while( _reader.ReadLine() != null) _lines++;
      Console.WriteLine( type + " " + location.Path + " " + _lines);
    }

    //------------------------------------------------------------------------

    // args: the relations file, then the files to import.
    static void Main( string[] args)
    {
      LineCounter _root = new LineCounter( "Example.Root");
      new LineCounter( "Example.Csv");
      new LineCounter( "Example.Text");
      _root.ImportConfig( new List<Location> { new Location( args[0]) });
      List<Location> _locations = new List<Location>();
      for( int _i = 1; _i < args.Length; _i++)
        _locations.Add( new Location( args[_i], _root.LocationToObjType));
      _root.Import( new Container(), _locations, new Container());
    }
  }
}
