// Stands in for the app's packaged resources: the app's Resource class (found through ResourceDesignerAttribute)
// names each id, and Resources/layout and Resources/menu beside the app are read to build views and menus.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.Stub
{
    internal static class Resources
    {
        private static readonly XNamespace _Android = "http://schemas.android.com/apk/res/android";
        private static readonly XNamespace _App = "http://schemas.android.com/apk/res-auto";
        private static readonly Dictionary<string, Dictionary<string, int>> _Values = new Dictionary<string, Dictionary<string, int>>();
        private static readonly Dictionary<string, XElement> _Files = new Dictionary<string, XElement>();
        private static Dictionary<string, Type> _ViewTypes;
        private static Type _ResourceClass;

        internal static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");

        // The app's Resource class, as Xamarin's generated designer names it.
        private static Type ResourceClass
        {
            get
            {
                if (_ResourceClass == null)
                {
                    foreach (Assembly tAssembly in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        Android.Runtime.ResourceDesignerAttribute tDesigner = tAssembly.GetCustomAttribute<Android.Runtime.ResourceDesignerAttribute>();
                        if (tDesigner != null && tDesigner.IsApplication)
                        {
                            _ResourceClass = tAssembly.GetType(tDesigner.FullName, true);
                        }
                    }
                }
                return _ResourceClass ?? throw new InvalidOperationException("No assembly carries [ResourceDesigner(IsApplication = true)]");
            }
        }

        // The name -> value table of one kind of resource ("Id", "Layout", "Drawable", ...).
        private static Dictionary<string, int> Values(string kind)
        {
            lock (_Values)
            {
                if (!_Values.TryGetValue(kind, out Dictionary<string, int> tValues))
                {
                    Type tKind = ResourceClass.GetNestedType(kind);
                    tValues = tKind == null ? new Dictionary<string, int>() : tKind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)).ToDictionary(f => f.Name, f => (int)f.GetValue(null));
                    _Values[kind] = tValues;
                }
                return tValues;
            }
        }

        internal static int Value(string kind, string name) => Values(kind).TryGetValue(name, out int tValue) ? tValue : throw new KeyNotFoundException("Resource." + kind + "." + name + " does not exist");

        internal static string Name(string kind, int value) => Values(kind).FirstOrDefault(e => e.Value == value).Key;

        // "@+id/name", "@layout/name" -> name
        private static string Reference(string value) => value?.Substring(value.IndexOf('/') + 1);

        private static XElement Read(string folder, string name)
        {
            string tPath = Path.Combine(Folder, folder, name + ".xml");
            lock (_Files)
            {
                if (!_Files.TryGetValue(tPath, out XElement tRoot))
                {
                    tRoot = XDocument.Load(tPath).Root;
                    _Files[tPath] = tRoot;
                }
                return tRoot;
            }
        }

        // Every file of the folder.
        private static IEnumerable<XElement> ReadAll(string folder)
        {
            return Directory.GetFiles(Path.Combine(Folder, folder), "*.xml").Select(f => Read(folder, Path.GetFileNameWithoutExtension(f)));
        }

        internal static View Inflate(Context context, int layout)
        {
            return Create(context, Read("layout", Name("Layout", layout) ?? throw new KeyNotFoundException("No Resource.Layout has the value " + layout)));
        }

        private static View Create(Context context, XElement element)
        {
            View tView;
            if (element.Name.LocalName == "include")
            {
                tView = Create(context, Read("layout", Reference((string)element.Attribute("layout"))));
            }
            else
            {
                tView = (View)Activator.CreateInstance(ViewType(element.Name.LocalName), context);
                foreach (XElement tChild in element.Elements())
                {
                    ((ViewGroup)tView).AddView(Create(context, tChild));
                }
            }
            if (element.Attribute(_Android + "id") is XAttribute tId)
            {
                tView.Id = Value("Id", Reference(tId.Value));
            }
            if (element.Attribute(_Android + "visibility") is XAttribute tVisibility)
            {
                tView.Visibility = Enum.Parse<ViewStates>(tVisibility.Value, true);
            }
            if (tView is TextView tText)
            {
                // The text and hint are taken as literal strings: a "@string/..." reference is not
                // looked up, unlike Android, which resolves it from the string resources.
                tText.Text = (string)element.Attribute(_Android + "text") ?? tText.Text;
                tText.Hint = (string)element.Attribute(_Android + "hint");
            }
            if (tView is Google.Android.Material.Navigation.NavigationView tNavigation)
            {
                if (element.Attribute(_App + "headerLayout") is XAttribute tHeader)
                {
                    tNavigation.AddHeaderView(Create(context, Read("layout", Reference(tHeader.Value))));
                }
                // Without app:menu, every file under Resources/menu is loaded into the drawer,
                // where Android's NavigationView shows no menu.
                tNavigation.NavigationMenu.Load(element.Attribute(_App + "menu") is XAttribute tMenu ? new[] { Read("menu", Reference(tMenu.Value)) } : ReadAll("menu"));
            }
            return tView;
        }

        // A colour of Resources/values/*.xml, "#RRGGBB" or "#AARRGGBB", as an ARGB int.
        internal static int Color(int id)
        {
            string tName = Name("Color", id);
            // Only the six- and eight-digit forms are read as Android reads them; Android also
            // accepts "#RGB" and "#ARGB", which here are parsed without expansion, so "#F00" gives
            // 0x00000F00 with no alpha.
            string tValue = ReadAll("values").SelectMany(v => v.Elements("color")).First(c => (string)c.Attribute("name") == tName).Value.Trim().TrimStart('#');
            return (int)(Convert.ToUInt32(tValue, 16) | (tValue.Length == 6 ? 0xFF000000 : 0));
        }

        internal static IEnumerable<(int Id, string Title)> MenuItems(XElement menu)
        {
            // Items are flattened from the whole tree, submenus included, and only id and title
            // are kept, whereas Android builds nested submenus and also reads icons, groups and
            // checkable states.
            return menu.Descendants("item").Select(i => (Value("Id", Reference((string)i.Attribute(_Android + "id"))), (string)i.Attribute(_Android + "title")));
        }

        // A short element name is a class of Android.Widget, Android.Views or Android.Webkit; a dotted one is matched
        // against the full class name, also without a leading "com." or "com.google.".
        private static Type ViewType(string element)
        {
            if (_ViewTypes == null)
            {
                _ViewTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
                string tStandIn = typeof(View).Assembly.GetName().Name;
                foreach (Type tType in AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetName().Name == tStandIn || a.GetReferencedAssemblies().Any(n => n.Name == tStandIn)).SelectMany(a => a.GetExportedTypes()).Where(t => typeof(View).IsAssignableFrom(t) && !t.IsAbstract))
                {
                    _ViewTypes[tType.FullName] = tType;
                    if (tType.Namespace == "Android.Widget" || tType.Namespace == "Android.Views" || tType.Namespace == "Android.Webkit")
                    {
                        _ViewTypes[tType.Name] = tType;
                    }
                }
            }
            foreach (string tName in new[] { element, Drop(element, "com.google."), Drop(element, "com.") })
            {
                if (_ViewTypes.TryGetValue(tName, out Type tType))
                {
                    return tType;
                }
            }
            throw new KeyNotFoundException("No view class for <" + element + ">");
        }

        private static string Drop(string name, string prefix) => name.StartsWith(prefix) ? name.Substring(prefix.Length) : name;
    }
}
