/*
 * Plain record of a file name, checksum and timestamp.
 */
using System;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Security.Principal;

using Newtonsoft.Json;

namespace f
{
    class UsageData
    {
        public string fileName;
        public string checkSum;
        /// <summary>
        /// Holds any boxed struct; reading it back needs a cast.
        /// </summary>
        public System.ValueType timeStamp;
    }
}
