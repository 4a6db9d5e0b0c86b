/*
 * Keeps a static registry of objects by type name and offers two ways to get typed references.
 * Each constructor registers the new object under its type. GetInterface either casts the object
 * it is given or, when given a type name, fetches the registered object. CreateObject instead
 * builds a fresh instance of whichever loaded class carries a matching ProgId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace torneTec.EIF
{
  public class Object
  {
    // Each object constructed, under its type; a later one of the same type replaces the earlier.
    static Dictionary<string, Object> objects_ = new Dictionary<string, Object>();

    protected string type;
    protected object baseObject;

    //------------------------------------------------------------------------

    protected Object( string type): this( type, null) { }

    //------------------------------------------------------------------------

    protected Object( string type, object baseObject)
    {
      this.type = type;
      this.baseObject = baseObject;
      objects_[type] = this;
    }

    //------------------------------------------------------------------------

    protected static T GetInterface<T>( object obj, string objType = null) where T: class
    {
      if( objType == null) return obj as T;
      Object _object;
      // An unregistered type name and a registered object that does not implement T both give
      // null.
      return objects_.TryGetValue( objType, out _object) ? _object as T : null;
    }

    //------------------------------------------------------------------------

    protected static T CreateObject<T>( string type) where T: class
    {
      foreach( Type _type in AppDomain.CurrentDomain.GetAssemblies().SelectMany( a => a.GetTypes()))
      {
        ProgIdAttribute _progId = (ProgIdAttribute) Attribute.GetCustomAttribute( _type, typeof( ProgIdAttribute));
        // The first match in assembly and type order wins. Activator needs a public parameterless
        // constructor, such as Datahandler's.
        if( _progId != null && _progId.Value == type) return Activator.CreateInstance( _type) as T;
      }
      return null;
    }
  }
}
