using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;

using Com.HP.HPXML;
using Com.HP.App.HPTools.HPDebug;

namespace Com.HP.App.HPTools
{
  /// <summary>
  /// All preference data is static. Every instance shares one table, manifest and view list, and
  /// each constructor reloads them.
  /// </summary>
  public class Preferences
  {
    //Hashtable that holds the Key, Value pairs--Initialized in the ctor
    protected static Hashtable m_prefs;
    //MetaData class type for the reading and writing the dynamic
    //HPXML format.   This will allow for a list of generic XML formats.
    protected Type m_dynXmlType;
    //The global manifest object.  While this object is indeed populated via
    //the DynamicObj (and DynamicXmlDataModel) it is a static member that
    //is then loaded into the container.
    protected static Manifest m_manifest;
    protected static string[] m_viewList;

    public Preferences(string initialPath)
    {
      // Order matters. DefaultsDirectory must be set before XmlStream opens manifest.xml, and
      // m_manifest must be set before LoadPreferences reads it. A missing or invalid manifest.xml
      // makes the constructor throw.
      InitializePrefs(initialPath);
      this.DynXmlType = typeof(Manifest);
      m_manifest = (Manifest)this.DynamicObj;
      LoadPreferences();
    }

    public Preferences(string initialPath, bool enumFromFile) 
      : this(initialPath)
    {
        // Runs after the chained constructor, so this value overrides any same-named entry loaded
        // from the manifest.
        SetElement("EnumerateFromFile", enumFromFile);
    }
    public Preferences(string initialPath,bool enumFromFile, string channelName, string channelUri, string objectUri)
      : this(initialPath, enumFromFile)
    {

			SetElement("ChannelName", channelName);
			SetElement("ChannelURI", channelUri);
			SetElement("ObjectURI", objectUri);

    }

    public Preferences(string initialPath, string[] debugType, string[] debugClasses)
      : this(initialPath)
    {
      //Add the additional debuggins preferences by adding the methods and the class types
      // these methods apply to
      SetElement("DebugMethods", debugType);
      SetElement("DebugObjects", debugClasses);
    }

    protected void InitializePrefs(string path)
    {
      //This code adds a few default preferneces for the manifest directory, 
      //the defaults directory, the products directory, and the framework source
      //directory. These preferences can be called via the respecteve accessors.
      System.Text.StringBuilder sbdir = new System.Text.StringBuilder(path);
      string s = sbdir.ToString();
      // Only one trailing backslash is removed. "C:\App\" becomes "C:\App", and DefaultsDirectory
      // becomes "C:\App\defaults".
      if (s.EndsWith("\\"))
      {
        int lastEnd = s.LastIndexOf("\\");
        sbdir.Remove(lastEnd, 1);
      }
      SetElement("RootDirectory", sbdir.ToString());
      SetElement("DefaultsDirectory", sbdir.ToString() + @"\defaults");
      SetElement("ProductsDirectory", sbdir.ToString() + @"\products");
      SetElement("FrameworkDocDirectory", sbdir.ToString() + @"\documentation");
    }

    protected System.Type DynXmlType
    {
      get
      {
        if (m_dynXmlType == null)
        {
          throw new NullReferenceException("---> Preferences.DynXmlType: Dynamic XML Type is null.");
        }
        return m_dynXmlType;
      }
      set
      {
        m_dynXmlType = value;
      }
    }

    /// <summary>
    /// Takes the serialized object and returns a Object that is loaded
    /// based upon its meta type.
    /// </summary>
    protected Object DynamicObj
    {
      get
      {
        // Each read opens and parses manifest.xml again and returns a new object. The stream is
        // closed on every path.
        System.IO.Stream xmlStream = this.XmlStream;
        try
        {
          XmlSerializer xmlSerializer = new XmlSerializer(this.DynXmlType);
          return xmlSerializer.Deserialize(xmlStream);
        }
        catch (System.Exception e)
        {
            DebugOutput.WriteLine("---> Preferences.DynamicObj:  Error: "+e.Message, (int)DebugOutput.Priority.Important);

          throw e;
        }
        finally
        {
          xmlStream.Close();
        }
      }
    }

    /// <summary>
    /// Just a simple accessor that returns a read-only stream on the
    /// manifest XML file in the defaults directory.
    /// </summary>
    protected System.IO.Stream XmlStream
    {
      get
      {
        // FileShare.Read lets other readers open the file at the same time, but not writers.
        return new FileStream((string)GetValue("DefaultsDirectory") + @"\manifest.xml",
                              FileMode.Open,FileAccess.Read, FileShare.Read);
      }
    }

    /// <summary>
    /// Returns the global Manifest object.  Please note that once this object is set
    /// at the class's ctor the Manifest can not be changed.  Also, please keep in mind
    /// that this property is static.
    /// </summary>
    /// 
    public static Manifest Manifest
    {
      get
      {
        return m_manifest;
      }
    }

    public static string[] ViewList
    {
      get
      {
        return m_viewList;
      }
    }

    /// <summary>
    /// Sets the preference from the Name, Value pair supplied.
    /// </summary>
    /// <param name="val"></param>
    public static void SetElement(object key, object val)
    {
      //Check to see if the m_prefs field need be initialized
      if (m_prefs == null)
      {
        // Created lazily, so SetElement can be the first call on the class; GetValue and
        // PreferencesTable throw until then. The indexer assignment adds or overwrites, so a
        // repeated key keeps the last value.
        m_prefs = new Hashtable();
      }
      //Add the Value for the Key.
      m_prefs[key] = val;
    }

    public static bool DoesKeyExist(object key)
    {
      if (key != null)
      {
        return (m_prefs.ContainsKey(key));
      }
      else
        return false;
    }

    /// <summary>
    /// Returns the element from the prefernce container
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static object GetValue(object key)
    {
      if (m_prefs == null)
      {
        throw new NullReferenceException("-> Preferences.GetValue(): Cannot get an element until at least one is set.");
      }
      // A key that was never set returns null rather than throwing.
      return (m_prefs[key]);
    }

    public static Hashtable PreferencesTable
    {
      get
      {
        if (m_prefs == null)
        {
          throw new NullReferenceException("---> Preferences.PreferencesTable: Preference table is null.  An element must be set first.");
        }
        return m_prefs;
      }
    }

    /// <summary>
    /// Loads up defaults from the manifest dynamic object (which in turn relies
    /// on a Serialized object approach).  Additional constructors are provided for
    /// additional types.
    /// </summary>
    public static void LoadPreferences()
    {
      //Syncrhonize the Manifest (typed) with the container. This includes
      //the setting of "tag" names and the values themselves as well
      //as the data types for the tags.  No deference is made between
      //the tags in the different sections.
      SetManifestValuesToContainer();

      //Define which messaging levels and output formats to use.
      SetDebugOptions();

      SetViewList();

      //Create and open all of the debug objects for use.
      OpenDebugOutputSources();
    }

    public static ManifestDfA GetDfASection()
    {
      // Throws NullReferenceException until a Preferences instance has loaded the manifest.
      return Preferences.Manifest.DfA;
    }

    /// <summary>
    /// This method sets the values of each element of the manifest
    /// by stringing and assigning its corresponding element collection
    /// to a tagName to the container.
    /// </summary>
    protected static void SetManifestValuesToContainer()
    {
      //This code set the entire collection to the Container corresponding to
      //the tags and values in the repsective manifest XML.
      ManifestValue[] valueList = Manifest.ValueList;
      // If two entries share a name, the later one overwrites the earlier.
      for (int i = 0; i < valueList.Length; i++)
      {
        ManifestValue value = valueList[i];
        object val = GetValueType(value);
        SetElement(value.name, val);
      }
    }

    /// <summary>
    /// Maps the manifest's dataType text to a typed value, with case-sensitive matching. The Parse
    /// calls use the current culture and throw on malformed text, which aborts LoadPreferences.
    /// Unknown types fall back to the raw string.
    /// </summary>
    private static Object GetValueType(ManifestValue manValue)
    {
      var val = new object();
      if (manValue.dataType.Equals("boolean"))
      {
        val = Boolean.Parse(manValue.Value);
      }
      else if (manValue.dataType.Equals("double"))
      {
        val = Double.Parse(manValue.Value);
      }
      else if (manValue.dataType.Equals("integer"))
      {
        val = Int32.Parse(manValue.Value);
      }
      else if (manValue.dataType.Equals("intPtr"))
      {
        // Parsed as 32-bit, so values outside the Int32 range throw even in a 64-bit process.
        val = (IntPtr)Int32.Parse(manValue.Value);
      }
      else if (manValue.dataType.Equals("short"))
      {
        val = Int16.Parse(manValue.Value);
      }
      else if (manValue.dataType.Equals("byte"))
      {
        val = Byte.Parse(manValue.Value);
      }
      else if (manValue.dataType.Equals("string"))
      {
        val = manValue.Value;
      }
      else
      {
        val = manValue.Value.ToString();
      }
      return val;
    }

    protected static void SetViewList()
    {
      m_viewList = Manifest.ViewList;
    }

    protected static void SetDynXmlAssemblyName()
    {
      ManifestDynamicAssemblies da = Manifest.DynamicAssemblies;
      SetElement("DynamicXmlAssembly", da.DynamicXmlAssembly);
    }


    protected static void SetDebugOptions()
    {

      // Desired debug levels are in the manifest
      ManifestDebuggingDebugDefaults debDefaults = Manifest.Debugging.DebugDefaults;

      // Grab debug methods to enable
      ManifestDebuggingDebugMethods debMethods = Manifest.Debugging.DebugMethods;
      ManifestDebuggingDebugMethodsDebugMethod[] dMethArr = debMethods.DebugMethod;

      // Count and default output objects.
      string[] debugObjects = debDefaults.Debug.Split(',');

      // Parallel to debugObjects: entry i holds the value of the first method whose type equals
      // debugObjects[i], or null when none matches. Matching is exact, and Split does not trim, so
      // in "A, B" the second name is " B".
      string[] debugOutput = new string[debugObjects.Length];


      int desirableDebug = debDefaults.DebugLevel;



      for (int i = 0; i < debugObjects.Length; i++)
      {
        string type = debugObjects[i];

        for (int j = 0; j < dMethArr.Length; j++)
        {
          string t = dMethArr[j].type;
          string v = dMethArr[j].Value;
          if (type.Equals(t))
          {
            debugOutput[i] = v;
            break;
          }
        }
      }
      // DebugMethods receives the object names from the manifest, and DebugObjects receives the
      // matched method values.
      SetElement("DebugMethods", debugObjects);
      SetElement("DebugLevel", desirableDebug);
      SetElement("DebugObjects", debugOutput);
    }

    protected static void OpenDebugOutputSources()
    {
      DebugOutput outOb = new DebugOutput("Debug Output");

    }

  }
}
