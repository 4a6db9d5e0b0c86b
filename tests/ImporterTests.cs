/*
 * xUnit tests that drive Importer through a subclass which writes each location reaching
 * ImportLocation, with its own type, into a shared list. They cover reading relations from a
 * config file and splitting a location list into runs by object type, each run going to the
 * importer of that type. They also cover the single-location overload and the kept datahandler
 * instance.
 */
using System.Collections.Generic;
using System.IO;
using torneTec.EIF;
using torneTec.EIF.Datahandler.Definitions;
using torneTec.EIF.Importer.Base;
using Xunit;

public class ImporterTests
{
  // Records each location that reaches ImportLocation, as "type:path".
  class RecordingImporter: Importer
  {
    List<string> seen_;

    public RecordingImporter( string type, List<string> seen): base( type) { seen_ = seen; }

    public override void ImportLocation( Container container, Location location, Container flags)
    {
      seen_.Add( type + ":" + location.Path);
    }

    /// <summary>
    /// Exposes the protected iDatahandler so the last test can inspect it.
    /// </summary>
    public IDatahandler Datahandler { get { return iDatahandler; } }
  }

  /// <summary>
  /// xUnit makes a new class instance for each test, so every test starts with an empty list.
  /// </summary>
  List<string> seen_ = new List<string>();

  //------------------------------------------------------------------------

  RecordingImporter Root()
  {
    // A and B are built before Root so that importers of those types already exist when Root
    // dispatches runs.
    new RecordingImporter( "A", seen_);
    new RecordingImporter( "B", seen_);
    RecordingImporter _root = new RecordingImporter( "Root", seen_);
    // Relates .csv to object type A and .txt to B under key "0", whose first entry GetObjType
    // returns.
    _root.LocationToObjType[".csv"] = new Dictionary<string, List<string>> { { "0", new List<string> { "A" } } };
    _root.LocationToObjType[".txt"] = new Dictionary<string, List<string>> { { "0", new List<string> { "B" } } };
    return _root;
  }

  //------------------------------------------------------------------------

  [Fact]
  public void ImportConfigReadsOnlyThisModulesRelationsAndKeepsATypeOnce()
  {
    string _path = Path.GetTempFileName();
    File.WriteAllText( _path, "<torneTec><EIF><Module>"
      + "<torneTec.EIF.Importer.Base><Relations><Type>A</Type><LocationTypes>.csv</LocationTypes></Relations>"
      + "<Relations><Type>C</Type><LocationTypes>.csv</LocationTypes><LocationTypes>.txt</LocationTypes></Relations>"
      + "<Relations><Type>A</Type><LocationTypes>.csv</LocationTypes></Relations></torneTec.EIF.Importer.Base>"
      + "<Other><Relations><Type>D</Type><LocationTypes>.dat</LocationTypes></Relations></Other>"
      + "</Module></EIF></torneTec>");
    RecordingImporter _importer = new RecordingImporter( "Root", seen_);
    _importer.ImportConfig( new List<Location> { new Location( _path) });
    File.Delete( _path);

    // Types keep file order, A then C, and the repeated A relation for .csv is not added twice.
    Assert.Equal( new[] { "A", "C" }, _importer.LocationToObjType[".csv"]["0"]);
    Assert.Equal( new[] { "C" }, _importer.LocationToObjType[".txt"]["0"]);
    // .dat was related only under another module element, so it never enters this importer's map.
    Assert.False( _importer.LocationToObjType.ContainsKey( ".dat"));
  }

  //------------------------------------------------------------------------

  [Fact]
  public void ImportHandsEachUnbrokenRunToTheImporterOfItsType()
  {
    RecordingImporter _root = Root();
    List<Location> _locations = new List<Location>();
    foreach( string _name in new[] { "a.csv", "b.csv", "c.txt", "d.dat", "e.csv" })
      _locations.Add( new Location( _name, _root.LocationToObjType));
    _root.Import( new Container(), _locations, new Container());

    // Trace: Root sees a.csv and b.csv, then A gets both as one run; c.txt goes to B; d.dat has no
    // type and reaches only Root; e.csv starts a new run for A because d.dat broke the .csv run.
    Assert.Equal( new[] { "Root:a.csv", "Root:b.csv", "A:a.csv", "A:b.csv", "Root:c.txt", "B:c.txt",
      "Root:d.dat", "Root:e.csv", "A:e.csv" }, seen_);
  }

  //------------------------------------------------------------------------

  [Fact]
  public void ImportOfOneLocationGoesAsAListOfOne()
  {
    RecordingImporter _root = Root();
    _root.Import( new Container(), new Location( "c.txt", _root.LocationToObjType), new Container());

    Assert.Equal( new[] { "Root:c.txt", "B:c.txt" }, seen_);
  }

  //------------------------------------------------------------------------

  [Fact]
  public void DatahandlerIsCreatedOnFirstUseAndKept()
  {
    RecordingImporter _importer = new RecordingImporter( "Root", seen_);

    // The class with ProgId torneTec.EIF.Datahandler is the one expected, and Assert.Same shows a
    // second read returns the same instance.
    Assert.IsType<torneTec.EIF.Datahandler.Datahandler>( _importer.Datahandler);
    Assert.Same( _importer.Datahandler, _importer.Datahandler);
  }
}
