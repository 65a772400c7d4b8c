using System.Diagnostics;
using System.CodeDom.Compiler;
using System.Globalization;
using System.Reflection;
using System.Resources;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[DebuggerNonUserCode]
internal sealed class ResourceStrings
{
	private static global::System.Resources.ResourceManager resourceManager;

	private static global::System.Globalization.CultureInfo resourceCulture;

	internal ResourceStrings()
	{
	}

	internal static global::System.Resources.ResourceManager GetResourceManager()
	{
		if (resourceManager == null) {
			resourceManager = new global::System.Resources.ResourceManager(StringDecoder.DecodeString(564414654), typeof(ResourceStrings).Assembly);
		}
		return resourceManager;
	}

	internal static global::System.Globalization.CultureInfo GetResourceCulture()
	{
		return resourceCulture;
	}

	internal static void SetResourceCulture(global::System.Globalization.CultureInfo culture)
	{
		resourceCulture = culture;
	}
}
