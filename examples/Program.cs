using System;
using Torritix.TechHub.Plugins.CommonPlatformServices.Interfaces;
using Torritix.TechHub.Plugins.CommonPlatformServices.Utilities;
using Torritix.TechHub.Plugins.CommonPlatformServices.Utilities.DaciFunctions.BatteryInfo;

// An embedded controller event: the byte 0x81 sets Quickboot and FlashRecovery.
var bootFlags = new BootFlags(new MmioData { Data = [0x81] });
Console.WriteLine($"{bootFlags.ScenarioName}: Quickboot {bootFlags.Data.QuickbootEnabled}, "
    + $"Splash {bootFlags.Data.SplashEnabled}, FlashRecovery {bootFlags.Data.FlashRecovery}");

// A calling-interface round trip: the library builds the request for battery 1 ...
var batteryInfo = new GetBatteryInfo();
batteryInfo.SetParameters(new GetBatteryInfo.Parameters { BatteryNumber = 1 });
var request = batteryInfo.StandardInterface;
Console.WriteLine($"Request: class {request.cbClass}, selector {request.cbSelect}, arg1 {request.cbArg1}");

// ... the platform fills in the results, done here by hand ...
var response = request;
response.cbRes2 = 0x00_00_01_03; // charging, AC online, no failure
response.cbRes3 = 0x5F_03_08_50; // 80 % charged, charging flag, health normal, 95 % health
response.cbRes4 = 0x80_5A;       // 90 minutes left

// ... and the library decodes them.
var result = (GetBatteryInfo.Result)batteryInfo.GetResult(response)!;
Console.WriteLine($"Battery: {result.BatteryStatus}, AC {result.AcLineStatus}, {result.BatteryChargeRemaining} % charged, "
    + $"health {result.BatteryHealthInformation} ({result.BatteryHealthAsPercentage} %), {result.BatteryChargeRemainingTime} left");
