// The Alerts library's one short example: a caller's subclass, made with the name of the game
// object that would receive the dialog's answers, and asked to show an alert.
using System;
using MyPlugins;

class ConsoleAlerts : Alerts
{
    public ConsoleAlerts(string gameObjectName) : base(gameObjectName) { }

    protected override void Setup() => Console.WriteLine("Setup for " + gameObjectName);

    public override void ShowAlertWithAttributes(string title, string message, string buttonTitle, string cancelButtonTitle) =>
        Console.WriteLine($"[{gameObjectName}] {title}: {message} [{buttonTitle}] [{cancelButtonTitle}]");
}

static class Example
{
    static void Main() => new ConsoleAlerts("AlertReceiver").ShowAlertWithAttributes("Race", "Start the race?", "Yes", "No");
}
