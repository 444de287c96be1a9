#pragma warning disable 1591

namespace Welritec.WE.Apps.PK.Droid {
	
	
	/// <summary>Aplikační třída obsahující všechny prostředky uložené v adresáři (jako je obrázek).</summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "12.2.0.155")]
	public partial class Resource {
		
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
	}
}
