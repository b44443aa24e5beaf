using System.Collections;

namespace WallabyWay.Common
{
    public class HashUtil
    {
        /// <summary>
        /// Adds amount to the key's count, starting from 0 for a new key; values stay boxed ints.
        /// </summary>
        public static void IncHashValue(Hashtable ht, object key, int amount)
        {
            int value = ht.ContainsKey(key) ? (int)ht[key] : 0;
            ht[key] = value + amount;
        }
    }
}
