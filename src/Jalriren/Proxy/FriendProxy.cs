/*
 * Fetches the friend list; onError runs after the error dialog closes.
 */
using Jalriren.VO;
using System;
using System.Collections.Generic;

namespace Jalriren.Proxy
{
    public class FriendProxy : ProxyBase
    {
        public void FriendList(Action<List<FriendVO>> onLoaded, Action onError)
        {
            Post("/friend/list", null, json => onLoaded(To<List<FriendVO>>(json["friends"])), onError);
        }
    }
}
