/*
 * Unit tests for the service layer's CryptoUtilities, SecuredStorage and CacheRepository, used
 * directly with no app or portal. SecuredStorage writes to the device's secure storage, which
 * these tests share with the others, so a test resets what it depends on before checking it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using lormevex.TalnoRen.Service.Repositories;
using lormevex.TalnoRen.Service.Security;
using Xunit;

namespace TalnoRen.Tests
{
    public class ServiceRulesTests
    {
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void CryptoUtilities_gives_the_plain_text_back_only_with_its_own_key(bool sameKey)
        {
            var crypto = new CryptoUtilities();
            var key = crypto.GetAes256KeyMaterial();
            var plainText = Encoding.UTF8.GetBytes("portalAuth=3q2b1c");
            // The cipher text goes through ByteArrayToString and back through StringToByteArray,
            // so the test also covers that round trip.
            var stored = crypto.ByteArrayToString(crypto.Encrypt(plainText, key));

            byte[] result = null;
            try { result = crypto.Decrypt(crypto.StringToByteArray(stored), sameKey ? key : crypto.GetAes256KeyMaterial()); }
            catch (CryptographicException) { }

            Assert.Equal(sameKey, result != null && result.SequenceEqual(plainText));
        }

        [Theory]
        [InlineData(true, "Secret#1")]
        [InlineData(false, null)]
        public void SecuredStorage_keeps_the_password_only_while_fingerprint_sign_in_is_on(bool useFingerprint, string keptPassword)
        {
            var storage = new SecuredStorage(new CryptoUtilities());
            // Turning fingerprint sign-in off before removing the account details starts each row
            // without a password left by another test.
            storage.SetUseFingerprint(false);
            storage.RemoveAccountDetails();
            storage.SetUseFingerprint(useFingerprint);
            // The fingerprint username matches the saved account, so only the fingerprint switch
            // decides whether the password is kept.
            storage.SetUsernameFingerprint("jdoe");

            Assert.True(storage.SaveAccount("jdoe", "Secret#1"));
            Assert.Equal("jdoe", storage.GetUsername());
            Assert.Equal(keptPassword, storage.GetPassword());

            Assert.True(storage.RemoveAccountDetails());
            Assert.Null(storage.GetUsername());
            // RemoveAccountDetails clears the username but not a password kept for fingerprint
            // sign-in, so GetPassword still returns the same value as before.
            Assert.Equal(keptPassword, storage.GetPassword());
        }

        [Fact]
        public void SecuredStorage_reads_back_the_policy_pair_and_a_null_number_clears_it()
        {
            var storage = new SecuredStorage(new CryptoUtilities());
            var policyId = Guid.NewGuid();

            Assert.True(storage.SaveCurrentPolicyPair(new KeyValuePair<Guid, string>(policyId, "TR-1001")));
            Assert.Equal(policyId, storage.GetCurrentPolicyId());
            Assert.Equal("TR-1001", storage.GetCurrentPolicyNumber());

            // Saving the pair with a null number clears the id as well, even though a real Guid
            // was passed.
            Assert.True(storage.SaveCurrentPolicyPair(new KeyValuePair<Guid, string>(policyId, null)));
            Assert.Equal(Guid.Empty, storage.GetCurrentPolicyId());
            Assert.Null(storage.GetCurrentPolicyNumber());
        }

        [Theory]
        [InlineData(60, "cached")]
        [InlineData(-1, null)]
        public async Task CacheRepository_misses_once_an_item_has_expired(int secondsToExpiry, string expected)
        {
            var cache = new CacheRepository();
            // A random key keeps this item apart from anything else in the cache.
            var key = Guid.NewGuid().ToString();

            // In the row with -1 the expiry is already one second in the past when the item is
            // inserted. GetItem then returns default, which is null for string.
            await cache.InsertItem(key, "cached", DateTimeOffset.Now.AddSeconds(secondsToExpiry));

            Assert.Equal(expected, await cache.GetItem<string>(key));
        }
    }
}
