/*
 * Encrypts byte arrays with a key derived from a password, applying per-byte rotations, XORs and
 * neighbour swaps chosen by key bits, and decrypts by replaying those steps backwards. The
 * password's characters are reversed and MD5-hashed to form the key, which CyclicKey reads as an
 * endless bit stream: forward for encryption, backward for decryption. The output stores where the
 * key stream ended and a hash of the plaintext, so decryption can start at the right bit and check
 * its result. MemoryStreamEncryption applies both directions to MemoryStream contents.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Snippets
{

	

	/// <summary>
	/// Reads a key as a circular stream of bits, least significant bit of each byte first; nByte
	/// and nBit form the cursor shared by both directions.
	/// </summary>
	public class CyclicKey
	{
		byte[] key;
		
		int nByte,nBit;
		
		public CyclicKey(byte[] _key)
		{
			key=_key;
			nBit=0;nByte=0;
		}
		
		/// <summary>
		/// Returns the bit under the cursor, then advances it; after bit 7 it moves to the next
		/// byte, and after the last byte it wraps to byte 0.
		/// </summary>
		public bool getBit()
		{
			bool ret;
			int mask=(1<<nBit);
			if((key[nByte] & mask) !=0)
			{
				ret=true;
			}
			else
			{
				ret=false;
			}
			nBit++;
			if(nBit>=8)
			{
				nBit=0;
				nByte++;
				if(nByte>=key.Length)
				{
					nByte=0;
				}
			}
			
			return ret;
		}
		
		/// <summary>
		/// Steps back first and then reads, so it returns the same bit the last getBit call
		/// returned; from byte 0 bit 0 it wraps to the last byte, bit 7.
		/// </summary>
		public bool getPreviousBit()
		{
			nBit--;
			if(nBit<0)
			{
				nBit=7;
				nByte--;
				if(nByte<0)
				{
					nByte=key.Length-1;
				}
			}
			
			bool ret;
			int mask=(1<<nBit);
			if((key[nByte] & mask) !=0)
			{
				ret=true;
			}
			else
			{
				ret=false;
			}
			return ret;
			
		}
		
		/// <summary>
		/// Flat bit index: byte 2 bit 3 gives 19; getBit's wrap keeps it below key.Length*8.
		/// </summary>
		public int getCurrentBit()
		{
			return nByte*8+nBit;
		}
		
		/// <summary>
		/// Inverse of getCurrentBit: 19 gives nBit 3 and nByte 2.
		/// </summary>
		public void setCurrentBit(int actualBit)
		{
			nBit=actualBit & 7;
			nByte=actualBit / 8;
			
		}
		
		
		
		
		
	}
	
	public class Encryption
	{

		/// <summary>
		/// Encrypts data in place, using four key bits per byte, and returns the key position after
		/// the last byte, which decryption must start from. Example: 40 bytes use 160 bits; with a
		/// 128-bit key the position wraps and 32 is returned.
		/// </summary>
		private int dorrarenEncrypt(byte[] data,byte[] _key)
		{
			int j,i,j2;
			
			
			CyclicKey key=new CyclicKey(_key);
			
			for(j=0;j<1;j++)
			{
				for(i=0;i<data.Length;i++)
				{
					bool rotate=key.getBit();
					
					if(rotate==true)
					{
						// Rotate right by one bit: 0x01 becomes 0x80.
						data[i]=(byte)(((data[i]>>1)&0x7f) | ((data[i]<<7)&0x80));
					}
					
					//F4:
					rotate = key.getBit();
					if(rotate==true)
					{
						data[i]^=0xB6;
					}
					//F5:
					rotate = key.getBit();
					if(rotate==true)
					{
						data[i]^=0x39;
					}
					//F6:
					rotate = key.getBit();
					if(rotate==true)
					{
						// Swaps with the previous byte; byte 0 swaps with the last byte.
						j2=i-1;
						if(j2<0) j2=data.Length-1;
						
						byte temp=data[i];
						data[i]=data[j2];
						data[j2]=temp;
					}
					
				}
			}
			return key.getCurrentBit();
		}
		
		/// <summary>
		/// Walks bytes from last to first while reading key bits backwards from firstBit, so each
		/// byte sees its four bits in reverse and the steps run swap, XOR 0x39, XOR 0xB6, rotate
		/// left. The descending order undoes each neighbour swap only after the later swaps that
		/// moved the same byte.
		/// </summary>
		private void dorrarenDecrypt(byte[] data, byte[] _key, int firstBit)
		{
			int j,i,j2;
			
			CyclicKey key=new CyclicKey(_key);
			key.setCurrentBit(firstBit);
			
			
			
			
			
			for(j=0;j<1;j++)
			{
				for(i=data.Length-1;i>=0;i--)
				{
					
					bool rotate = key.getPreviousBit();
					if(rotate==true)
					{
						j2=i-1;
						if(j2<0) j2=data.Length-1;
						
						byte temp=data[i];
						data[i]=data[j2];
						data[j2]=temp;
					}
					//F5:
					rotate = key.getPreviousBit();
					if(rotate==true)
					{
						data[i]^=0x39;
					}
					//F4:
					rotate = key.getPreviousBit();
					if(rotate==true)
					{
						data[i]^=0xB6;
					}
					
					rotate=key.getPreviousBit();
					if(rotate==true)
					{
						// Rotate left by one bit, the inverse of the encrypt rotation: 0x80
						// becomes 0x01.
						data[i]=(byte)( ((data[i]<<1)&0xff)|((data[i]>>7)&0x01));
					}
					
					
				}
			}
			
		}




		public byte[] encryptToArray(string inputString, string maskedPassword)
		{	
			byte[] data=Encoding.UTF8.GetBytes(inputString);
			return encryptToArray(data,maskedPassword);
			
		}


		public string encryptToBase64(string inputString, string maskedPassword)
		{	
			byte[] data=Encoding.UTF8.GetBytes(inputString);
			return encryptToBase64(data,maskedPassword);
			
		}
		
		public string encryptToBase64(byte[] data, string maskedPassword)
		{			
			byte[] result=encryptToArray(data,maskedPassword);
			return Convert.ToBase64String(result);
		}
		
		/// <summary>
		/// The caller's data array is encrypted in place and no longer holds the plaintext
		/// afterwards.
		/// </summary>
		public byte[] encryptToArray(byte[] data, string maskedPassword)
		{
			string key=string.Empty;
			
			int j;
			
			
			// Reverses the password: "abc" becomes "cba".
			for (j=0;j<maskedPassword.Length;j++)
			{
				key+=maskedPassword.Substring(maskedPassword.Length-1-j,1);
			}
			
			
			
			byte[] realMD5Password=MD5.MD5Core.GetHash(Encoding.UTF8.GetBytes(key));
			
			
			// The plaintext hash must be taken before dorrarenEncrypt overwrites data.
			byte[] md5=MD5.MD5Core.GetHash(data);
			
			
			
			int endKeyBit=dorrarenEncrypt(data,realMD5Password);
			
			// Layout: 4-byte key end position, the 16-byte hash, then the ciphertext.
			byte[] result=new byte[data.Length+md5.Length+4];
			
			md5.CopyTo(result,4);
			data.CopyTo(result,4+md5.Length);
			
			// Little-endian: an end position of 300 (0x12C) is stored as 0x2C, 0x01, 0x00, 0x00.
			result[0]=(byte)((endKeyBit>>0)&0xff);
			result[1]=(byte)((endKeyBit>>8)&0xff);
			result[2]=(byte)((endKeyBit>>16)&0xff);
			result[3]=(byte)((endKeyBit>>24)&0xff);
			
			
			return result;
			
		}




		
		public string decryptToString(string encryptedStringB64, string maskedPassword, out bool correctDecryption)
		{
			byte[] data=Convert.FromBase64String(encryptedStringB64);	
			
			return decryptToString(data,maskedPassword, out correctDecryption);
		}

		public string decryptToString(byte[] encryptedData, string maskedPassword, out bool correctDecryption)
		{
			byte[] data=decryptToArray(encryptedData,maskedPassword,out correctDecryption);
			// Null only when decryptToArray rejected the input; a failed hash check still returns
			// decoded text.
			if(data==null) return null;
			return Encoding.UTF8.GetString(data,0,data.Length);
			
		}
		
		public byte[] decryptToArray(string encryptedData, string maskedPassword, out bool correctDecryption)
		{	
			
			byte[] data=Convert.FromBase64String(encryptedData);	
			return decryptToArray(data,maskedPassword,out correctDecryption);
		}
		
		/// <summary>
		/// Null input, or input shorter than the 20-byte header, returns null. Otherwise the
		/// decrypted bytes are returned even when the hash check fails, so callers must test
		/// correctDecryption.
		/// </summary>
		public byte[] decryptToArray(byte[] encryptedData, string maskedPassword, out bool correctDecryption)
		{	
			correctDecryption=false;
			if(encryptedData==null)
				return null;
			if(encryptedData.Length<20)
				return null;
			int endKeyBit;
			
			//First 4 bytes store the key bit where the encryption ended
			
			
			string key=string.Empty;
			
			int j;
			
			
			// Must derive the key exactly as encryptToArray does, or the hash check fails.
			for (j=0;j<maskedPassword.Length;j++)
			{
				key+=maskedPassword.Substring(maskedPassword.Length-1-j,1);
			}
			
			
			
			byte[] realMD5Password=MD5.MD5Core.GetHash(Encoding.UTF8.GetBytes(key));
			
			// Rebuilds the little-endian end position written by encryptToArray.
			endKeyBit=encryptedData[0] + encryptedData[1]*256 + encryptedData[2]*256*256 + encryptedData[3]*256*256*256;
			
			byte[] realCleaned=new byte[encryptedData.Length-16-4];
			
			
			
			for (j=0;j<realCleaned.Length;j++)
				realCleaned[j]=encryptedData[j+20];
			
			
			dorrarenDecrypt(realCleaned,realMD5Password,endKeyBit);
			
			
			byte[] md5=MD5.MD5Core.GetHash(realCleaned);
			
			
			
			// j reaches 16 only when every recomputed hash byte matches bytes 4 to 19.
			for (j=0;j<16;j++)
			{
				if (md5[j]!=encryptedData[4+j]) break;
			}
			if (j!=16)
			{
				correctDecryption=false;
			}
			else
			{
				correctDecryption=true;
			}
			
			return realCleaned;
			
			
		}

		
	}



    /// <summary>
    /// Works on a stream's full contents; any exception, and a failed hash check on decryption,
    /// yields null.
    /// </summary>
    public static class MemoryStreamEncryption
    {
        public static MemoryStream getEncryptedMemoryStream(this MemoryStream ms, string key)
        {
            try
            {
                Encryption en = new Encryption();
                byte[] encryptedData = en.encryptToArray(ms.ToArray(), key);
                return new MemoryStream(encryptedData);
            }
            catch
            {
                return null;
            }
        }

        public static MemoryStream getDecryptedMemoryStream(this MemoryStream ms, string key)
        {
            try
            {
                bool correctDecryption;
                
                Encryption en = new Encryption();
                byte[] ret = en.decryptToArray(ms.ToArray(), key, out correctDecryption);
                
                    if (correctDecryption == false)
                        return null;
                return new MemoryStream(ret);
            }
            catch
            {
                return null;
            }
        }



    }
}
