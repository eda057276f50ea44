// Stand-in for Unity's social API (UnityEngine.SocialPlatforms): the local user's sign-in.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }
}
