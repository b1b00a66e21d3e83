/*
 * Declares password-based encryption; decryption returns success as a bool and yields the text as
 * an out parameter.
 */
using UnityEngine;

public interface IEncryption
{
    string Encrypt( string plainText, string password );
    bool TryDecrypt( string cipherText, string password, out string plainText );
}
