[assembly: Android.Runtime.ResourceDesignerAttribute("GameTubePortable.Droid.Resource", IsApplication = true)]
