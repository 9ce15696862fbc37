// Stand-in: the host that plays the phone for the app. It starts the launcher activity of the app's
// AndroidManifest.xml and runs the user's commands on the UI thread, giving back what was printed: the screen for
// "dump", and the toasts, intents and activity starts and finishes the phone showed meanwhile.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Stub;
using Android.Views;
using Android.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using AndroidX.ViewPager.Widget;
using Google.Android.Material.Navigation;

namespace AndroidHost
{
    public sealed class PhoneHost : IDisposable
    {
        private static readonly XNamespace _Android = "http://schemas.android.com/apk/res/android";
        private static readonly Lazy<Type> _Launcher = new Lazy<Type>(LauncherActivity);

        // A fresh data folder gives a clean phone; without one the phone keeps its own (Android.Stub.Phone.DataFolder).
        public PhoneHost(string dataFolder = null)
        {
            if (dataFolder != null)
            {
                Phone.Reset(dataFolder);
            }
        }

        // The last command was "quit".
        public bool Quit { get; private set; }

        private static Activity Top => Activity.Stack.LastOrDefault();

        // Starts the app's launcher activity.
        public string Start()
        {
            Application.Context.StartActivity(new Intent(Application.Context, _Launcher.Value));
            return Settle(new StringBuilder());
        }

        // Runs one command line: tap <id>, type <id> <text>, menu <id>, item <list-id> <n>, swipe <id>,
        // page <pager-id> <n>, back, wait <seconds>, dump, quit. An id is a Resource.Id name.
        public string Run(string line)
        {
            StringBuilder tOut = new StringBuilder();
            string[] tWords = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (tWords.Length == 0)
            {
                return Settle(tOut);
            }
            try
            {
                if (tWords[0] == "wait")
                {
                    Thread.Sleep(TimeSpan.FromSeconds(double.Parse(tWords[1], System.Globalization.CultureInfo.InvariantCulture)));
                }
                else if (tWords[0] == "quit")
                {
                    Quit = true;
                    FinishAll();
                }
                else
                {
                    UiThread.Instance.Send(_ => Do(tWords, tOut), null);
                }
            }
            catch (CommandException e)
            {
                tOut.AppendLine("ERROR: " + e.Message);
            }
            catch (Exception e)
            {
                tOut.AppendLine("CRASH: " + e.GetType().Name + ": " + e.Message);
            }
            return Settle(tOut);
        }

        public void Dispose()
        {
            Run("quit");
        }

        // Finishes the activities left, top first.
        private static void FinishAll()
        {
            UiThread.Instance.Send(_ =>
            {
                foreach (Activity tActivity in Enumerable.Reverse(Activity.Stack).ToList())
                {
                    tActivity.Finish();
                }
            }, null);
        }

        private static void Do(string[] words, StringBuilder output)
        {
            Activity tTop = Top;
            if (tTop == null)
            {
                throw new CommandException("no activity is running");
            }
            switch (words[0])
            {
                case "dump":
                    output.AppendLine(tTop.GetType().Name);
                    Dump(tTop.Content, 1, output);
                    break;
                case "back":
                    tTop.OnBackPressed();
                    break;
                case "tap" when words[1] == "home":
                    tTop.OnOptionsItemSelected(new NavigationView.ItemMenu.Item(Android.Resource.Id.Home, "home"));
                    break;
                case "tap":
                    Visible<View>(tTop, words[1]).PerformClick();
                    break;
                case "type":
                    Visible<EditText>(tTop, words[1]).Text = words.Length > 2 ? words[2] : "";
                    break;
                case "menu":
                    All(tTop.Content).OfType<NavigationView>().First().Select(IdOf(words[1]));
                    break;
                case "item":
                    ListView tList = Visible<ListView>(tTop, words[1]);
                    int tPosition = int.Parse(words[2]);
                    // The position is passed as the row's id here, whereas a tap on Android passes
                    // the adapter's GetItemId for that row.
                    tList.PerformItemClick(tList.GetChildAt(tPosition) ?? throw new CommandException("no row " + tPosition + " in " + words[1]), tPosition, tPosition);
                    break;
                case "swipe":
                    Visible<SwipeRefreshLayout>(tTop, words[1]).Pull();
                    break;
                case "page":
                    Visible<ViewPager>(tTop, words[1]).SetCurrentItem(int.Parse(words[2]), true);
                    break;
                default:
                    throw new CommandException("unknown command " + words[0]);
            }
        }

        // The first view on screen with that id.
        private static T Visible<T>(Activity activity, string idName) where T : View
        {
            int tId = IdOf(idName);
            return (T)Shown(activity.Content).FirstOrDefault(v => v.Id == tId) ?? throw new CommandException("no " + typeof(T).Name + " " + idName + " on screen");
        }

        private static int IdOf(string idName)
        {
            try
            {
                return Resources.Value("Id", idName);
            }
            catch (KeyNotFoundException e)
            {
                throw new CommandException(e.Message);
            }
        }

        private static IEnumerable<View> Shown(View view)
        {
            return view == null || view.Visibility != ViewStates.Visible ? Enumerable.Empty<View>() : new[] { view }.Concat(view.VisibleChildren.SelectMany(Shown));
        }

        private static IEnumerable<View> All(View view)
        {
            return view == null ? Enumerable.Empty<View>() : new[] { view }.Concat(view.Children.SelectMany(All));
        }

        // One line per view on screen: class, id name, text or image.
        private static void Dump(View view, int depth, StringBuilder output)
        {
            if (view == null || view.Visibility != ViewStates.Visible)
            {
                return;
            }
            string tIndent = new string(' ', depth * 2);
            output.Append(tIndent).Append(view.GetType().Name);
            if (view.Id != 0 && Resources.Name("Id", view.Id) is string tName)
            {
                output.Append(' ').Append(tName);
            }
            if (view is TextView tText)
            {
                output.Append(" \"").Append(view.Content).Append('"').Append(view is CompoundButton tButton && tButton.Checked ? " checked" : "");
                output.Append(tText.Text == "" && !string.IsNullOrEmpty(tText.Hint) ? " hint \"" + tText.Hint + "\"" : "");
            }
            else if (!string.IsNullOrEmpty(view.Content))
            {
                output.Append(' ').Append(view.Content);
            }
            output.AppendLine();
            foreach (View tChild in view.VisibleChildren)
            {
                Dump(tChild, depth + 1, output);
            }
            if (view is NavigationView tNavigation)
            {
                foreach (NavigationView.ItemMenu.Item tItem in tNavigation.NavigationMenu.Items.Where(i => i.Visible))
                {
                    output.Append(tIndent).Append("  MenuItem ").Append(Resources.Name("Id", tItem.ItemId)).Append(" \"").Append(tItem.Title).Append('"').AppendLine(tItem.Checked ? " checked" : "");
                }
            }
        }

        // Lets the UI thread run what it was given, then adds what the phone showed meanwhile.
        private static string Settle(StringBuilder output)
        {
            for (int i = 0; i < 1000; i++)
            {
                UiThread.Instance.Send(_ => { }, null);
                if (UiThread.Instance.Idle)
                {
                    break;
                }
            }
            UiThread.Instance.Send(_ => { }, null);
            foreach (string tReport in Phone.TakeReports())
            {
                output.AppendLine(tReport);
            }
            return output.ToString();
        }

        // The activity of Properties/AndroidManifest.xml whose intent filter is MAIN / LAUNCHER.
        private static Type LauncherActivity()
        {
            XElement tActivity = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Properties", "AndroidManifest.xml")).Descendants("activity").First(a => a.Descendants("category").Any(c => (string)c.Attribute(_Android + "name") == "android.intent.category.LAUNCHER"));
            string tName = (string)tActivity.Attribute(_Android + "name");
            List<Type> tActivities = LoadApp().SelectMany(a => a.GetExportedTypes()).Where(t => typeof(Activity).IsAssignableFrom(t)).ToList();
            return tActivities.FirstOrDefault(t => t.FullName == tName) ?? tActivities.First(t => t.Name == tName.Substring(tName.LastIndexOf('.') + 1));
        }

        // A command the phone cannot carry out (as opposed to a crash of the app).
        private class CommandException : Exception
        {
            public CommandException(string message) : base(message)
            {
            }
        }

        // Loads the assemblies beside the host that are built on the stand-in (the app among them).
        private static List<Assembly> LoadApp()
        {
            List<Assembly> tApp = new List<Assembly>();
            string tStandIn = typeof(Activity).Assembly.GetName().Name;
            foreach (string tFile in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
            {
                using (PEReader tReader = new PEReader(File.OpenRead(tFile)))
                {
                    if (!tReader.HasMetadata)
                    {
                        continue;
                    }
                    MetadataReader tMetadata = tReader.GetMetadataReader();
                    if (tMetadata.AssemblyReferences.Any(r => tMetadata.GetString(tMetadata.GetAssemblyReference(r).Name) == tStandIn))
                    {
                        tApp.Add(Assembly.Load(AssemblyName.GetAssemblyName(tFile)));
                    }
                }
            }
            return tApp;
        }
    }
}
