/*
 * Converts integers to and from byte arrays in both byte orders, four-byte IPv4 arrays to and from
 * numbers, and BCD bytes to a number. Every conversion gets its place values from MathPower.
 * MathPower keeps each computed power in a static Hashtable that all callers share for the life of
 * the process, keyed by strings such as "256^3". Int64ToByteArray and ByteArrayToInt32/Int64 put
 * the least significant byte first. ParseIP and GenIPNum put the most significant byte first.
 */
using System;
using System.Collections;

namespace CaltaTia.BasePublic
{
	/// <summary>
	/// 系统名称： BaseMathProc.cs
	/// 功能描述：提供通用数字处理函数
	/// </summary>
	public class BaseMathProc
	{
        /// <summary>
        /// Maps "m^n" strings to boxed long results. Entries are only added and never removed, so
        /// the table grows by one entry for each new base and exponent pair.
        /// </summary>
        private static Hashtable _hasPower = new Hashtable();

		/// <summary>
		/// 实现M的N次方函数
		/// </summary>
		/// <param name="m">底</param>
		/// <param name="n">N次方</param>
		/// <returns>M的N次方</returns>
		public static long MathPower(int m,int n)
		{
            string keyStr = m.ToString() + "^" + n.ToString();
            if (_hasPower.ContainsKey(keyStr))
            {
                return Convert.ToInt64(_hasPower[keyStr]);
            }

			long nValue=1;
			// Repeated multiplication. When n is zero or less the loop does not run, and the
			// result is 1.
			for(int i=0;i<n;i++)
			{
				nValue*=m;
            }
            _hasPower.Add(keyStr, nValue);
			return nValue;
		}
		/// <summary>
		/// 将长整型值转换为字节数组
		/// </summary>
		/// <param name="nLongValue">长整型值</param>
		/// <param name="nArrayCount">字节数组大小</param>
		/// <returns>字节数组</returns>
		public static byte[] Int64ToByteArray(long nLongValue,int nArrayCount)
		{
			byte[] lrb=new byte[nArrayCount];
			long temp=0;
			// Walks from the highest place down, so index 0 ends up least significant. For 258 in
			// two bytes: i=2 sets lrb[1]=1 with remainder 2, then i=1 sets lrb[0]=2, giving {2,1}.
			// If the value needs more bytes than requested, the top digit exceeds 255 and
			// Convert.ToByte throws OverflowException.
			for(int i=nArrayCount;i>0;i--)
			{
				long nXiShu=MathPower(256,i-1);
				temp=nLongValue % nXiShu;
				lrb[i-1]=Convert.ToByte((nLongValue-temp)/nXiShu);
				nLongValue=temp;
			}
			return lrb;
		}
		/// <summary>
		/// 字节数组转换成整型数据(适合2或4位字节数组)
		/// </summary>
		/// <param name="bytArray">传入的字节数组</param>
		/// <returns>字节对应的整型值</returns>
		public static int ByteArrayToInt32(byte[] bytArray)
		{
			long lngValue=0;
			int nArrayLen=bytArray.Length;
			for(int i=0;i<nArrayLen;i++)
			{
				// Index i is weighted by 256^i, so {2,1} reads back as 2 + 1×256 = 258.
				lngValue += Convert.ToInt64(bytArray[i])* MathPower(256,i);
			}
			int nValue = 0;
			if(lngValue> int.MaxValue)
			{
				nValue= Convert.ToInt32(lngValue - 0x100000000L);
			}
			else
			{
				nValue= Convert.ToInt32(lngValue);
			}
			return nValue;
		}
		/// <summary>
		/// 字节数组转换成长整型值(适合8位字节数组)
		/// </summary>
		/// <param name="bytArray">传入的字节</param>
		/// <returns>字节对应的长整型值</returns>
		public static long ByteArrayToInt64(byte[] bytArray)
		{
			long lngValue=0;
			int nArrayLen=bytArray.Length;
			for(int i=0;i<nArrayLen;i++)
			{
				lngValue += Convert.ToInt64(bytArray[i])* MathPower(256,i);
			}
			return lngValue;
		}
		/// <summary>
		/// 将BCD正码(字节数组)转成整数值
		/// </summary>
		/// <param name="bytArray">BCD正码(字节数组)</param>
		/// <returns>字节对应的整型值</returns>
		public static long BCDByteArrayToInt64(byte[] bytArray)
		{
			long lngValue=0;
			string strTemp = "";
			int nArrayLen=bytArray.Length;
			for(int i=0;i<nArrayLen;i++)
			{
				// Each byte becomes its two-digit hexadecimal text, so the BCD bytes 0x12,0x05 give "1205".
				// Read as decimal, that text is the encoded number.
				strTemp+=Convert.ToString(bytArray[i],16).PadLeft(2,'0');
			}
			lngValue = BasePubfun.ConvertToInt64(strTemp);
			return lngValue;	
		}
		

		/// <summary>
		/// 将长整型IP地址转换成常用的IP地址(每个值域为0~255的组成的四位数组)
		/// </summary>
		/// <param name="ip">长整型IP地址</param>
		/// <returns>常规IP地址(每个值域为0～255的组成的四位数组)</returns>
		public static byte[] ParseIP(long ip)
		{
			byte[] lrb=new byte[4];
			int nArrayCount=4;
			for(int i=nArrayCount;i>0;i--)
			{
				long nXiShu=MathPower(256,i-1);
				long temp=ip % nXiShu;
				// Index nArrayCount-i puts the highest-order byte first, so 258 gives {0,0,1,2}.
				lrb[nArrayCount-i]=Convert.ToByte((ip-temp)/nXiShu);
				ip=temp;
			}
			return lrb;
		}
		/// <summary>
		/// 将常用IP地址(四组)转换成整数
		/// </summary>
		/// <param name="bytIP">常用IP地址(四组)</param>
		/// <returns>整数</returns>
		public static int GenIPNum(byte[] bytIP)
		{
			byte[] temp = bytIP;
			long ip =0;
			int nArrayCount = temp.Length;
			for(int i=0;i<nArrayCount;i++)
			{
				// The first byte gets weight 256^(length-1), mirroring ParseIP, so {0,0,1,2} gives
				// 258.
				ip+=Convert.ToInt64(temp[i])*MathPower(256,nArrayCount-i-1);
			}
			int nValue = 0;
			if(ip> int.MaxValue)
			{
				nValue= Convert.ToInt32(int.MaxValue - ip);
			}
			else
			{
				nValue= Convert.ToInt32(ip);
			}
			return nValue;
		}
	}
    
}
