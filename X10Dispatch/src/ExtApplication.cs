/*
 * Describes an external application by its name, class and launch path, together with its feature
 * collection. ToString shows "(Mail)" when AppClass is "Mail", and otherwise the AppName.
 */
using System.Web;

namespace X10Dispatch
{
    public class ExtApplication
    {
        public AppFeatureCollection AppFeatures;

        public string AppName = "";
        public string AppClass = "";
        public string LaunchFilepath = "";

        /// <summary>
        /// The parameterless constructor leaves AppFeatures null.
        /// </summary>
        public ExtApplication() { }

        public ExtApplication(string _AppName, string _AppClass, string _LaunchFilepath)
        {
            AppName = _AppName;
            AppClass = _AppClass;
            LaunchFilepath = _LaunchFilepath;

            AppFeatures = new AppFeatureCollection();
        }
        public override string ToString()
        {
            if (AppClass.Length > 0) return ("(" + AppClass + ")");
            else return AppName;
        }
    }
}
