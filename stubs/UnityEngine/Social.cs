// Stand-in for Unity's social API (UnityEngine.Social, UnityEngine.SocialPlatforms): the local
// user's sign-in goes to the active platform. With no platform activated there is no service on
// this device, and sign-in answers false.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active { get; set; } = new NoService();

        public static ILocalUser localUser { get { return Active.localUser; } }

        class NoService : ISocialPlatform, ILocalUser
        {
            public ILocalUser localUser { get { return this; } }

            public void Authenticate(Action<bool> callback) { EngineHost.Post(() => callback(false)); }
        }
    }
}
