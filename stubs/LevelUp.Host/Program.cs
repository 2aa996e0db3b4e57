// Stand-in for the phone: reads a command a line from standard input and prints the screen after each.
using LevelUp.Host;

var phone = Phone.Start();
Console.Write(phone.Screen());
while (Console.ReadLine() is { } line && line.Trim() != "quit")
{
    try
    {
        phone.Run(line);
    }
    catch (Exception e)
    {
        Console.WriteLine($"! {e.GetBaseException().Message}");
    }
    Console.Write(phone.Screen());
}
