/*
 * Reads XML configuration into a table from location types to object type names, and routes lists
 * of locations to importers looked up by each location's object type. Import walks the locations
 * in order and groups neighbouring ones that resolve to the same importer. Each group first goes
 * through ImportLocation on this instance, then to the resolved importer if that is another
 * object. Locations with no importer go to ImportLocation one at a time. The datahandler object
 * and its interface are created on first use and cached.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;

using torneTec.EIF;
using torneTec.EIF.Importer.Definitions;
using torneTec.EIF.Datahandler.Definitions;

namespace torneTec.EIF.Importer.Base
{
  public partial class Importer: Object, IFImporter
  {
    public class ImporterException: ExceptionBase
    {
      public ImporterException( Object obj) : base(obj ) { }
      public ImporterException( Object obj, string message) : base(obj, message) { }
    }

    public void ImportConfig( List<Location> locations)
    {
      foreach( Location _location in locations)
      {
        // The stream is disposed after each document; every location adds to the same
        // LocationToObjType table.
        using( var _stream = _location.OpenStream( FileMode.Open))
        { 
          XmlDocument _xDoc = new XmlDocument();
          // With no resolver, loading does not fetch external resources that the document refers
          // to, such as a DTD.
          _xDoc.XmlResolver = null;
          _xDoc.Load(_stream);
          // An absolute path, so only module nodes under the torneTec/EIF root are read, and every
          // match is applied.
          foreach ( XmlNode _xNode in _xDoc.SelectNodes( "//torneTec/EIF/Module/torneTec.EIF.Importer.Base"))
          {
            ImportConfig( _xNode);
          }
        } 
      }
    } 

    //------------------------------------------------------------------------

    public virtual void Import(Container handle, List<Location> locations, Container flags)
    {
      List<Location> _children = new List<Location>();
      IFImporter _inuse = null;
      IFImporter _interface = null;
      string _objType;

      foreach( Location _location in locations)
      {
        _objType = _location.GetObjType();
        _interface = GetInterface<IFImporter>( baseObject, _objType);
        // The first location sets the current importer, so it does not count as a switch.
        if( _inuse == null) _inuse = _interface;
        // Reference comparison: a change of importer flushes the collected group. For example,
        // with importers A, A, B, the third location flushes [1, 2] to A before B's group starts.
        if( _inuse != _interface)
        {
          // The group goes through this instance's ImportLocation before the resolved importer
          // gets it.
          ImportLocation( handle, _children, flags);
          if( _inuse != null && this != _inuse)
          { 
            _inuse.Import( handle, _children, flags);
            if( _interface == null)
            {
              _objType = _location.GetObjType();
              _interface = GetInterface<IFImporter>( baseObject, _objType);
            }
          }
          _children = new List<Location>();
          _inuse = _interface;
        }
        // Locations without an importer skip grouping; the next non-null importer then starts a
        // new group.
        if( _interface == null) ImportLocation( handle, _location, flags);
        else _children.Add( _location);
      }
      // Flushes the last group, which the loop only sends on a switch.
      if( 0 < _children.Count)
      {
        ImportLocation( handle, _children, flags);
        if( _inuse != null && this != _inuse)
          _inuse.Import( handle, _children, flags);
      }

    } //Import()

    //------------------------------------------------------------------------

    public virtual void Import(Container handle, Location location, Container flags)
    {
      // Wraps the single location so it takes the same grouping path.
      List<Location> _children = new List<Location>();
      _children.Add( location);
      Import( handle, _children, flags);
    }
 
    //------------------------------------------------------------------------

    public Dictionary<string, Dictionary<string, List<string>>> LocationToObjType;

    protected Importer( string type): base( type)
    {
      // Shape: location type, then key "0", then the list of object type names.
      LocationToObjType = new Dictionary<string, Dictionary<string, List<string>>>();
    }
    //------------------------------------------------------------------------

    protected Importer( string type, object baseObject): base( type, baseObject) 
    {
      LocationToObjType = new Dictionary<string, Dictionary<string, List<string>>>();
    }

    //------------------------------------------------------------------------

    public virtual void ImportLocation( Container container, IEnumerable<Location> locations, Container flags)
    {
      // Passes each location on; the single-location overload does nothing here, so subclasses
      // supply the work.
      foreach ( Location _location in locations)
        ImportLocation( container, _location, flags);
    }

    //------------------------------------------------------------------------

    public virtual void ImportLocation( Container container, Location location, Container flags) 
    { 
    }

    //------------------------------------------------------------------------

    Object DatahandlerObj_;

    protected Object  DatahandlerObj  
    { 
      get 
      { 
        // Created on first access and reused afterwards.
        return DatahandlerObj_ ?? (DatahandlerObj_ = CreateObject<Object>( "torneTec.EIF.Datahandler")); 
      } 
    }
    //------------------------------------------------------------------------

    IDatahandler iDatahandler_;

    protected IDatahandler  iDatahandler  
    { 
      get 
      { 
        // Resolving the interface creates the datahandler object first if needed.
        return iDatahandler_ ?? (iDatahandler_ = GetInterface<IDatahandler>(DatahandlerObj)); 
      } 
    }

    //------------------------------------------------------------------------

    protected void ImportConfig( XmlNode xNode)
    {
      foreach ( XmlNode _xNode in xNode.SelectNodes( "Relations"))
      {
        ImportConfigXNode( _xNode);
      }
    } // ImportConfig()

    //------------------------------------------------------------------------

    protected void ImportConfigXNode( XmlNode xNode)
    {
      // The content is keyed by schema name; only the first "Type" value is used.
      Dictionary<string, List<string>> _relation = XMLImporter.GetXMLContent( xNode, torneTec_EIF_ImporterConfigurationType);
      foreach( string _locationType in _relation["LocationTypes"])
      {
        if (!LocationToObjType.ContainsKey( _locationType))
          LocationToObjType.Add( _locationType, new Dictionary<string, List<string>>());

        if (!LocationToObjType[_locationType].ContainsKey("0"))
          LocationToObjType[_locationType].Add("0", new List<string>());

        if (!LocationToObjType[_locationType]["0"].Contains( _relation["Type"][0]))
          LocationToObjType[_locationType]["0"].Add(_relation["Type"][0]);
      }
    } // ImportConfigXNode()

    //------------------------------------------------------------------------

    static string typeDefault;
    static XMLImporter.XMLImportSchema[] torneTec_EIF_ImporterConfigurationType;

    static Importer()
    {
      typeDefault = "torneTec.EIF.Importer";
      // Both fields use the default node import type.
      torneTec_EIF_ImporterConfigurationType = new XMLImporter.XMLImportSchema[]
      {
        new XMLImporter.XMLImportSchema( "Type", default(XMLImporter.XMLNodeImportType)),
        new XMLImporter.XMLImportSchema( "LocationTypes", default(XMLImporter.XMLNodeImportType))
      };
    }
  }
}
