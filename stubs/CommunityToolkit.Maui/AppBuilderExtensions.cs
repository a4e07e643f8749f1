/*
 * Stand-in for CommunityToolkit.Maui (not served here): UseMauiCommunityToolkit, which MauiProgram
 * calls. The stand-in's parts need no registration, so it hands the builder back as it is.
 */
using Microsoft.Maui.Hosting;

namespace CommunityToolkit.Maui;

public static class AppBuilderExtensions
{
	public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder) => builder;
}
