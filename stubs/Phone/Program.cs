// The start: a console program that plays the phone. It starts the app at its launcher activity on
// the stand-in for Android and hands it the commands that it reads from standard input, one a line.
using System;
using Android;

Device.Start (typeof (FlashLite.Resource).Assembly, args.Length > 0 ? args [0] : "phone-data", Console.WriteLine);
string line;
while ((line = Console.ReadLine ()) != null && line.Trim () != "quit")
	Device.Run (line);
Device.Close ();
