/*
 * Checks that Setup, overridden here to record gameObjectName, already sees the name given to the
 * Alerts constructor once construction ends.
 */
using MyPlugins;
using Xunit;

public class AlertsTests
{
    class Recording : Alerts
    {
        public string seenInSetup;
        public Recording(string gameObjectName) : base(gameObjectName) { }
        protected override void Setup() => seenInSetup = gameObjectName;
    }

    [Fact]
    public void SetupAlreadySeesTheGameObjectName() => Assert.Equal("AlertReceiver", new Recording("AlertReceiver").seenInSetup);
}
