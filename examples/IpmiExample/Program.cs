using System;
using IPMICore;
using Models;

// Logs into one BMC and prints what IPMICore reads from it:
//   dotnet run --project examples/IpmiExample -- ADDRESS USER PASSWORD
if (args.Length != 3)
{
    Console.WriteLine("usage: IpmiExample ADDRESS USER PASSWORD");
    return 2;
}

IIPMISession session = new IPMISession();
session.Initilize(args[0]);
if (!session.Login(args[1], args[2]))
{
    Console.WriteLine($"Login to {args[0]} as {args[1]} failed.");
    return 1;
}

DeviceVerInfo version = session.GetDeviceVersionInfo();
Console.WriteLine($"Firmware {version.FirmwareVersion}, IPMI {version.IPMIVersion}");

SystemPowerInfo power = session.GetPowerInfo();
Console.WriteLine($"Power: {(power.PowerOnOff ? "on" : "off")} {power.SystemPower} {power.StateDescription}");

Console.WriteLine("Sensors:");
foreach (SensorRecords record in session.GetSensorRecords())
{
    SensorReading reading = session.GetSensorReading(record);
    Console.WriteLine($"  {reading.SensorName}: {reading.Value} ({reading.CurrentStatus})");
}

EventLogInfo logInfo = session.GetEventLogInfo();
Console.WriteLine($"Event log: {logInfo.TotalEntries} entries, {logInfo.FreeSpace} bytes free, last added {logInfo.REA}");
int total = Convert.ToInt32(logInfo.TotalEntries);
foreach (EventLog log in session.GetEvents(0, total, total))
{
    Console.WriteLine($"  {log.EventID} {log.TimeStamp} {log.SensorType} {log.Sensor}: {log.EventType}");
}

Console.WriteLine("Users:");
foreach (User user in session.GetUsers())
{
    Console.WriteLine($"  {user.UserID} {user.Username} {user.Privilege}");
}

session.LogOut();
return 0;
