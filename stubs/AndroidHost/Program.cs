/*
 * Stand-in for the Android device: starts the app on the host and reads taps, one line at a time,
 * until the input ends or says quit.
 */
using AndroidHost;

var host = PhoneHost.Start();
Console.Write(host.Screen());
while (Console.ReadLine() is { } line && line.Trim() != "quit")
{
	Console.Write(host.Input(line));
}
