using System;
using UnityEngine;

using System.Diagnostics;

using System.Text;

using System.Linq;

using System.Globalization;






namespace Snippets
{
    public class cpp
	{
		
		public static System.Globalization.NumberFormatInfo format=new CultureInfo("en-US").NumberFormat;
		public static System.Globalization.CultureInfo culture=new CultureInfo("en-US");


        public cpp()
        {
        }

        
		public static float atof(string str, float defaultValue=0.0f)
		{


            if (str == string.Empty) return defaultValue;
            try
            {
              
                return Convert.ToSingle(str, format);
            }
            catch
            {
                return defaultValue;
            }
        }

        public static float atof_currentCulture(string str, float defaultValue = 0.0f)
        {


            if (str == string.Empty) return defaultValue;
            try
            {

                return Convert.ToSingle(str);
            }
            catch
            {
                return defaultValue;
            }
        }
        public static double atod(string str, double defaultValue = 0.0)
        {


            if (str == string.Empty) return defaultValue;
            try
            {

                return Convert.ToDouble(str, format);
            }
            catch
            {
                return defaultValue;
            }
        }


        public static int atoi(string str)
		{
			return atoi(str,0);
		}

		public static bool atob(string str)
		{
			if(str=="false" || str=="False") 
				return false;
			if(str=="true" || str=="True") 
				return true;
			
			if(str=="no" || str=="No") 
				return false;
			if(str=="yes" || str=="Yes") 
				return true;
			
			int i=atoi(str,0);
			
			if(i==0)
				return false;
			return true;
		}
		
		public static int atoi(string str, int defaultValue)
		{
			if(str==null) return defaultValue;
			try
			{				
				return Convert.ToInt32(str,format);
			}
			catch(Exception)
			{
				return defaultValue;
			}
		}
		
		public static uint atoui(string str, uint defaultValue)
		{
			if(str==null) return defaultValue;
			try
			{				
				return Convert.ToUInt32(str,format);
			}
			catch(Exception)
			{
				return defaultValue;
			}
		}
		
		public static long atol(string str, long defaultValue)
		{
			if(str==null) return defaultValue;
			try
			{				
				return Convert.ToInt64(str,format);
			}
			catch(Exception)
			{
				return defaultValue;
			}
		}


		///<summary>
		///Convert a string into a UTF-8 byte array
		///</summary>
		public  static byte[] stringToBytes(string str)
		{
			if(str==null) return null;
            return Encoding.UTF8.GetBytes(str);
			
		}

		public static string bytesToString(byte[] data)
        {
			if(data==null) return null;
            return Encoding.UTF8.GetString(data,0,data.Length);
		}




		//-------------
		public static int abs(int value)
		{
			if(value<0)
				return -value;
			return value;
		}

		public static float abs(float value)
		{
			if(value<0)
				return -value;
			return value;
		}
		
		
		
		//----------------
		
		
		
		static System.Random rndNumber=new System.Random();
		
        /// <summary>
        /// Generates a random number.
        /// </summary>
        /// <returns>
        /// A mathematical representation of the random variability of a chance event.
        /// </returns>
        public static int rand()
		{
			return rndNumber.Next();
			
		}


        /// <summary>
        /// Random number from v1 (including) to v2 (not including)
        /// </summary>
        public static int randBetween(int v1,int v2)
		{
			float r=fRand();

            
			
			int n=(int)(v1+(v2-v1)*r);
			
			return n;
		}
		
		

        /// <summary>
        /// Returns a random float number between 0 and 1
        /// </summary>
        public static float fRand()
		{
			return (float)rndNumber.NextDouble();
		}
		
		
        /// <summary>
        /// Returns a float number, between the selected interval
        /// </summary>
        public static float fRandBetween(float min, float max)
		{
			float val=fRand();
			return min + val*(max-min);
			
		}
		
		/// <summary>
		/// Devuelve un booleano aleatorio.
		/// </summary>
		public static bool randBool()
		{
			float val=fRand();
			return (val<0.5f);
		}



        /// <summary>
        /// Indica true si se cumple la probabilidad especificada.
        /// <para>Parámetro: <paramref name="percentatgeProbabilitats"/> Índica los porcentajes de probabilidad</para>
        /// </summary>
        public static bool chance (int percentatgeProbabilitats)
		{
			
			return randBetween (0,100) < percentatgeProbabilitats;
		}
		

		//----------------
		
		///<summary>
		///Host to network byte order for a 16-bit number. Returns the value unchanged.
		///</summary>
		public static ushort htons(ushort val)
		{
			return val;
		}
		
		///<summary>
		///Host to network byte order for a 32-bit number. Returns the value unchanged.
		///</summary>
		public static int htonl(int val)
		{
			return val;
		}



        //filenames
        public static string removeExtension(string filename)
        {
            int pos=filename.LastIndexOf('.');
            if (pos != -1)
                return filename.Substring(0, pos);
            return filename;

        }


        //----------
        //debugging
        [Conditional("DEBUG")]
        public static void unused(object o)
		{
		}



		public static void sleep(int milis)
		{
			
			
		}
		
	}
}
