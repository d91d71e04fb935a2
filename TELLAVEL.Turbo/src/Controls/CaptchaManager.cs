/*
 * Issues and checks captcha keys per client IP address, and maps captcha settings to short random
 * keys in both directions. GetNewKey generates key text through the SecureRandom instance and
 * stores it under the client's address, dropping the oldest key once NumKeysPerIPAddress keys are
 * held. Validate consumes a matching key while it is fresh. Key stores are locked in a fixed
 * order, _keysByIPAddresses first and then the per-address dictionary, and the two settings maps
 * share _settingsSynchro.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Security.Cryptography;
using TELLAVEL.DotNetUtils;

namespace TELLAVEL.Turbo.Controls
{
    public static class CaptchaManager
    {
        /// <summary>
        /// Stamps each key with the local time it was created; Validate compares that time against
        /// KeyLifetime, and GetNewKey uses it to pick the oldest key to evict.
        /// </summary>
        private class Key
        {
            public Key(string value)
            {
                Value = value;
                CreateDT = DateTime.Now;
            }

            public string Value { get; private set; }
            public DateTime CreateDT { get; private set; }
        }

        private class SecureRandom : Random
        {
            private static readonly RandomNumberGenerator _generator = new RNGCryptoServiceProvider();

            protected override double Sample()
            {
                byte[] bytes = new byte[8];
                _generator.GetBytes(bytes);
                // Keeps the top 53 bits of a random 64-bit value and divides by 2^53, giving a
                // double in [0, 1) that a double's mantissa holds exactly.
                return (BitConverter.ToUInt64(bytes, 0) >> 11) / (double)(1UL << 53);
            }

            public override int Next()
            {
                // Scales Sample into [0, int.MaxValue); for example, a sample of 0.5 gives
                // 1073741823.
                return (int)(Sample() * int.MaxValue);
            }

            public override void NextBytes(byte[] buffer)
            {
                _generator.GetBytes(buffer);
            }
        }

        internal static readonly Random _rnd = new SecureRandom();
        private const int SettingsKeyLength = 20;
        private static readonly TimeSpan KeyLifetime = TimeSpan.FromMinutes(20);

        /// <summary>
        /// Set to 3 in the static constructor. It caps both the number of stored keys per address
        /// and the number of wrong guesses before those keys are cleared.
        /// </summary>
        public static int NumKeysPerIPAddress { get; set; }

        private static readonly Dictionary<IPAddress, Dictionary<string, Key>> _keysByIPAddresses = new Dictionary<IPAddress, Dictionary<string, Key>>();

        private static readonly Dictionary<IPAddress, int> _failuresByIPAddresses = new Dictionary<IPAddress, int>();

        private static readonly Dictionary<string, CaptchaSettings> _settingsBySettingKeys = new Dictionary<string, CaptchaSettings>();
        private static readonly Dictionary<CaptchaSettings, string> _settingKeysBySettings = new Dictionary<CaptchaSettings, string>();
        private static readonly object _settingsSynchro = new object();

        static CaptchaManager()
        {
            NumKeysPerIPAddress = 3;
        }

        public static bool Validate(IPAddress clientIPAddress, String key)
        {
            lock (_keysByIPAddresses)
            {
                Dictionary<string, Key> keys;
                // An address that never asked for a key fails here without changing its failure
                // count.
                if (!_keysByIPAddresses.TryGetValue(clientIPAddress, out keys)) return false;
                lock (keys)
                {
                    Key found;
                    // A key validates only while it is fresh. Wrong guesses are counted, and as many
                    // as the keys a client may hold remove all its keys, so a client cannot guess on
                    // without drawing new images.
                    if (!keys.TryGetValue(key, out found) || DateTime.Now - found.CreateDT > KeyLifetime)
                    {
                        int failures;
                        // A missing entry leaves failures at 0, so the first miss records 1; with
                        // the default of 3, the third miss in a row clears the keys and resets the
                        // count to 0. An expired key is not removed here and stays stored until it
                        // is evicted or cleared.
                        _failuresByIPAddresses.TryGetValue(clientIPAddress, out failures);
                        if (++failures >= NumKeysPerIPAddress)
                        {
                            keys.Clear();
                            failures = 0;
                        }
                        _failuresByIPAddresses[clientIPAddress] = failures;
                        return false;
                    }
                    // A matching key can be used once: it is removed, and the address's failure
                    // count is discarded.
                    keys.Remove(key);
                    _failuresByIPAddresses.Remove(clientIPAddress);
                    return true;
                }
            }
        }

        public static String GetNewKey(IPAddress clientIPAddress, int keyLength, IEnumerable<Range<Char>> charRanges)
        {
            /* Get the collection of keys for this IP Address */
            Dictionary<string, Key> keys;
            // The outer lock guards only the lookup and insertion of the address's dictionary; the
            // later edits to that dictionary happen under the dictionary's own lock.
            lock (_keysByIPAddresses)
            {
                if (!_keysByIPAddresses.TryGetValue(clientIPAddress, out keys))
                {
                    keys = new Dictionary<string, Key>();
                    _keysByIPAddresses[clientIPAddress] = keys;
                }
            }

            /* Create the new key */
            Key newKey = new Key(_rnd.GetString(keyLength, charRanges.ToArray()));

            lock (keys)
            {
                if (keys.Count >= NumKeysPerIPAddress)
                {
                    // With the default cap of 3, the fourth request drops the key with the
                    // earliest CreateDT before the new key is stored.
                    Key firstKey = keys.Values.OrderBy(k => k.CreateDT).First();
                    keys.Remove(firstKey.Value);
                }
                // If the generated text equals a key already stored, the indexer replaces that key
                // instead of throwing.
                keys[newKey.Value] = newKey;
            }

            return newKey.Value;
        }

        public static String GetSettingsKey(CaptchaSettings captchaSettings)
        {
            lock (_settingsSynchro)
            {
                String key;
                // Settings that the dictionary treats as equal always get the key issued the first
                // time; new keys are 20 characters drawn from lowercase letters and digits.
                if (!_settingKeysBySettings.TryGetValue(captchaSettings, out key))
                {
                    key = _rnd.GetString(SettingsKeyLength, new Range<char>('a', 'z'), new Range<char>('0', '9'));
                    _settingKeysBySettings[captchaSettings] = key;
                    _settingsBySettingKeys[key] = captchaSettings;
                }
                return key;
            }
        }

        public static CaptchaSettings GetSettingsByKey(String settingsKey)
        {
            // Read under the lock GetSettingsKey writes under; an unknown key throws KeyNotFoundException.
            lock (_settingsSynchro)
            {
                return _settingsBySettingKeys[settingsKey];
            }
        }
    }      

}
