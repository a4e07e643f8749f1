/*
 * Stand-in for CommunityToolkit.Maui (not served here): how long a toast stays.
 */
namespace CommunityToolkit.Maui.Core;

public enum ToastDuration
{
	Short,
	Long
}
