/*
 * Encryption kinds; None aliases FailedToDefine (0) and AnonymousRsa aliases UserKey (2).
 */
namespace Mobile.Domain.Algo;

public enum EncryptedWith
{
  FailedToDefine = 0,
  DefaultKey = 1,
  UserKey = 2,
  None = FailedToDefine,
  AnonymousRsa = UserKey,
}
