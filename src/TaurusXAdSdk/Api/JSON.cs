/*
 * Static shortcut that forwards a JSON string to JSONNode.Parse.
 */
using UnityEngine;

namespace TaurusXAdSdk.Api
{
    public static class JSON
    {

        public static JSONNode Parse(string aJSON)
        {
            return JSONNode.Parse(aJSON);
        }
    }
}
