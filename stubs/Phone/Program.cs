// Stands in for the phone's launcher: sets the platform up, hands the app its push token, starts the
// app, then shows the screen after each command a user gives on standard input.
using System;
using Elvirix;
using Phone;

HeadlessPlatform.Init();
// The push service's registration token for this device.
GlobalSettings.DeviceToken = Guid.NewGuid().ToString("N");
HeadlessPlatform.Invoke(() => new App().SendStart());
HeadlessPlatform.WaitIdle();
Console.Write(Screen.Text);

string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    if (line.Trim() == "")
        continue;
    var problem = Screen.Do(line);
    if (problem != null)
        Console.WriteLine(problem);
    Console.WriteLine("--");
    Console.Write(Screen.Text);
}
