#:project ../src
#:property PublishAot=false
// Does the installer's part: loads the library, creates LoggingService and calls Test() by reflection.
using System.Reflection;

var type = Assembly.Load("LoggingService").GetType("LoggingServiceForInstallShield.LoggingService")!;
Console.WriteLine(type.GetMethod("Test")!.Invoke(Activator.CreateInstance(type), null));
