#pragma warning disable 1591

namespace NameGenerator {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
    public partial class Resource : _Microsoft.Android.Resource.Designer.ResourceConstant {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
        public Resource() {
        }
    }
}
#pragma warning restore 1591
