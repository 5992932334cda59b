/*
 * Keeps a game object name and runs an overridable setup hook at construction; showing an alert
 * does nothing unless a subclass overrides it.
 */
using UnityEngine;

namespace MyPlugins
{
    public class Alerts
    {
        protected string gameObjectName;

        public Alerts(string gameObjectName)
        {
            this.gameObjectName = gameObjectName;
            // Runs after the name is stored, so an override can read it, but before any subclass
            // constructor body.
            Setup();
        }

        protected virtual void Setup()
        {
            
        }

        public virtual void ShowAlertWithAttributes(string title, string message, string buttonTitle, string cancelButtonTitle)
        {
        
        }
    }
}
