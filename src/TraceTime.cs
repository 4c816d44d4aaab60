/*
 * Reads the Windows high-resolution performance counter through kernel32 and divides it by the
 * counter frequency to get seconds. NowDouble returns that value. Now prefixes it with the
 * wall-clock time as text. The search form subtracts two NowDouble readings.
 */
using System;
using System.Runtime.InteropServices;

public class TraceTime 
{
    [DllImport("kernel32.dll")]
    private static extern Int16 QueryPerformanceCounter(ref Int64 x);

    [DllImport("kernel32.dll")]
    private static extern Int16 QueryPerformanceFrequency(ref Int64 x);

	public static string Now
	{
		get
		{ 
            Int64 x = 0;
			Int64 nFreq = 0;
			QueryPerformanceCounter(ref x);
			QueryPerformanceFrequency(ref nFreq);
			double dTime = (double)x / nFreq;
			return( DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff") + " [" + dTime.ToString("#0.0000000000") + "] ");
		}
	}
	
	public static double NowDouble
	{
		get
		{ 
            Int64 x = 0;
			Int64 nFreq = 0;
			QueryPerformanceCounter(ref x);
			QueryPerformanceFrequency(ref nFreq);
			double dTime = (double)x / nFreq;
			return( dTime );
		}
	}
}
