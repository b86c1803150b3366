/*
 * Status codes for a reader, where values 0 to 5 each have two names that compare equal.
 */
namespace Snippets
{
    public enum KMLReaderStatus
    { 
        KMLR_OK = 0,
        Ok = 0,

        KMLR_EOF = 1,
        Eof = 1,
        
        KMLR_WRONG_EOF = 2,
        WrongEOF = 2,
        
        KMLR_ERROR = 3,
        Error = 3,
        
        KMLR_KEY_TOO_BIG = 4,
        KeyTooBig = 4,
        
        KMLR_LENGTH_TOO_BIG = 5,
        LengthTooBig = 5,

        /// <summary>
        /// This is the only value with a single name.
        /// </summary>
        MalformedKmlFile = 6
    }
}
