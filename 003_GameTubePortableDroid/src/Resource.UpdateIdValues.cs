#pragma warning disable 1591

namespace GameTubePortable.Droid {
    
    
    /// <summary>
    ///  This class has been automatically generated based on the
    ///  project's attributes.  Although you may add additional code or
    ///  comments, any modifications made to the "Resource" class will
    ///  be overwritten if/when this code is regenerated.
    /// </summary>
    public partial class Resource {
        /// <summary>
        /// Runs once, before the first use of a static field or method of Resource, to bring
        /// resource ids up to date.
        /// </summary>
        static Resource() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
    }
}
