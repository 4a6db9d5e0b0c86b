/*
 * Reads the inner text of named child elements of an XML node. The result maps each schema entry's
 * name to the texts found for that name, in document order.
 */
using System.Collections.Generic;
using System.Xml;

namespace torneTec.EIF.Importer
{
  public static class XMLImporter
  {
    public enum XMLNodeImportType
    {
      // The inner text of the child elements named in the schema.
      InnerText
    }

    //------------------------------------------------------------------------

    public class XMLImportSchema
    {
      public string Name;

      public XMLImportSchema( string name, XMLNodeImportType type)
      {
        Name = name;
      }
    }

    //------------------------------------------------------------------------

    public static Dictionary<string, List<string>> GetXMLContent( XmlNode xNode, XMLImportSchema[] schema)
    {
      Dictionary<string, List<string>> _content = new Dictionary<string, List<string>>();
      foreach( XMLImportSchema _item in schema)
      {
        // Every schema name gets a list even when nothing matches, so callers can index the result
        // without checking; a name matching no node maps to an empty list.
        _content[_item.Name] = new List<string>();
        // SelectNodes treats the name as an XPath relative to xNode, so a plain name such as
        // "Type" picks direct children of that name.
        foreach( XmlNode _xNode in xNode.SelectNodes( _item.Name))
          _content[_item.Name].Add( _xNode.InnerText);
      }
      return _content;
    }
  }
}
