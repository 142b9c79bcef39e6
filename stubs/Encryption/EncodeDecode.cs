// Stand-in for the maker's Encryption library (EncodeDecode), which hides the built-in command list and the
// diagnostics file. Its keys and scheme are not in the source and none is made: this stand-in holds no key and
// returns the text it is given unchanged, so nothing hidden is decoded.
namespace Encryption
{
    public static class EncodeDecode
    {
        public static void InitialiseKeys()
        {
        }

        public static string SimpleEncrypt(string text)
        {
            return text;
        }

        public static string SimpleDecrypt(string text, int keyIndex)
        {
            return text;
        }
    }
}
