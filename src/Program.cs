/*
 * Reads ten pairs of settings from the device registry through the PAC_Reg library, each pair
 * being a delay in seconds and a program path, then starts the ten programs one after another,
 * waiting out each pair's delay before its launch. Main fetches every registry value first and
 * only then enters the launch sequence, so nothing is read once sleeping begins. The GetReg
 * overloads wrap the library's string and DWORD reads, while SetReg and FindReg wrap its writes
 * and its key-existence check.
 */
using System;
using System.Diagnostics;
using System.Threading;
using PACNET;

namespace Delay_Automatic_execution
{
    class Program
    {
        /// <summary>
        /// Launches happen strictly in index order 0 to 9 on the calling thread, so the wait before
        /// a program starts is the sum of all delays up to and including its own; with delays of 2,
        /// 3 and 5 seconds the third program starts about 10 seconds after the reads finish.
        /// </summary>
        static void Main(string[] args)
        {	
            // Index i of DelayTime, app and process belong together: DelayTime i is the wait in
            // seconds before app i is started as process i.
            int DelayTime0 ;
            int DelayTime1;
            int DelayTime2;
            int DelayTime3;
            int DelayTime4;
            int DelayTime5;
            int DelayTime6;
            int DelayTime7;
            int DelayTime8;
            int DelayTime9;

            string app0 = "";
            string app1 = "";
            string app2 = "";
            string app3 = "";
            string app4 = "";
            string app5 = "";
            string app6 = "";
            string app7 = "";
            string app8 = "";
            string app9 = "";

            Process process0;
            Process process1;
            Process process2;
            Process process3;
            Process process4;
            Process process5;
            Process process6;
            Process process7;
            Process process8;
            Process process9;

             //registry key for App0
            uint n0 = GetReg("HKEY_LOCAL_MACHINE\\\\DelayAutoExe\\\\DelayTime1");
            // The DWORD is turned into an int by formatting and parsing it, and a stored value
            // above int.MaxValue makes Convert.ToInt32 throw an OverflowException here, outside
            // the try block. Each delay is read from the key numbered one higher than its app, so
            // app0 waits DelayTime1 and app9 waits DelayTime10.
            DelayTime0 = System.Convert.ToInt32(n0.ToString());     
            // The string overload is given a length of 128, which it scales before passing it to
            // the library.
            app0 = GetReg("HKEY_LOCAL_MACHINE\\DelayAutoExe\\app0", 128);
 
             //registry key for App1
             uint n1 = GetReg("HKEY_LOCAL_MACHINE\\\\DelayAutoExe\\\\DelayTime2");
             DelayTime1 = System.Convert.ToInt32(n1.ToString());     
             app1 = GetReg("HKEY_LOCAL_MACHINE\\DelayAutoExe\\app1", 128);
            
             //registry key for App2
             uint n2 = GetReg("HKEY_LOCAL_MACHINE\\\\DelayAutoExe\\\\DelayTime3");
             DelayTime2 = System.Convert.ToInt32(n2.ToString());     
             app2 = GetReg("HKEY_LOCAL_MACHINE\\DelayAutoExe\\app2", 128);
             
             //registry key for App3
             uint n3 = GetReg("HKEY_LOCAL_MACHINE\\\\DelayAutoExe\\\\DelayTime4");
             DelayTime3 = System.Convert.ToInt32(n3.ToString());     
             app3 = GetReg("HKEY_LOCAL_MACHINE\\DelayAutoExe\\app3", 128);
             
             //registry key for App4
             uint n4 = GetReg("HKEY_LOCAL_MACHINE\\\\DelayAutoExe\\\\DelayTime5");
             DelayTime4 = System.Convert.ToInt32(n4.ToString());     
             app4 = GetReg("HKEY_LOCAL_MACHINE\\DelayAutoExe\\app4", 128);
             
             //registry key for App5
             uint n5 = GetReg("HKEY_LOCAL_MACHINE\\\\DelayAutoExe\\\\DelayTime6");
             DelayTime5 = System.Convert.ToInt32(n5.ToString());     
             app5 = GetReg("HKEY_LOCAL_MACHINE\\DelayAutoExe\\app5", 128);
             
             //registry key for App6
             uint n6 = GetReg("HKEY_LOCAL_MACHINE\\\\DelayAutoExe\\\\DelayTime7");
             DelayTime6 = System.Convert.ToInt32(n6.ToString());     
             app6 = GetReg("HKEY_LOCAL_MACHINE\\DelayAutoExe\\app6", 128);
             
             //registry key for App7
             uint n7 = GetReg("HKEY_LOCAL_MACHINE\\\\DelayAutoExe\\\\DelayTime8");
             DelayTime7 = System.Convert.ToInt32(n7.ToString());     
             app7 = GetReg("HKEY_LOCAL_MACHINE\\DelayAutoExe\\app7", 128);
             
             //registry key for App8
             uint n8 = GetReg("HKEY_LOCAL_MACHINE\\\\DelayAutoExe\\\\DelayTime9");
             DelayTime8 = System.Convert.ToInt32(n8.ToString());     
             app8 = GetReg("HKEY_LOCAL_MACHINE\\DelayAutoExe\\app8", 128);

             //registry key for App9
             DelayTime9 = System.Convert.ToInt32(GetReg("HKEY_LOCAL_MACHINE\\\\DelayAutoExe\\\\DelayTime10").ToString());                 
             app9 = GetReg("HKEY_LOCAL_MACHINE\\DelayAutoExe\\app9", 128);


            // Sleep, create and start run in sequence for each program, so whichever step throws
            // first ends the whole chain. The empty catch discards that exception, so later
            // programs are not started and Main returns without reporting anything.
            try
            {
                // Seconds become milliseconds: a stored 5 gives Thread.Sleep(5000), and a stored 0
                // starts app0 at once.
                Thread.Sleep(DelayTime0 * 1000);
                process0 = new Process();
                 process0.StartInfo.FileName = app0;
                 // Process.Start does not wait for the launched program to exit, so the next delay
                 // begins as soon as this call returns.
                 process0.Start();

                 Thread.Sleep(DelayTime1 * 1000);
                 process1 = new Process();
                 process1.StartInfo.FileName = app1;
                 process1.Start();

                 Thread.Sleep(DelayTime2 * 1000);
                 process2 = new Process();
                 process2.StartInfo.FileName = app2;
                 process2.Start();

                 Thread.Sleep(DelayTime3 * 1000);
                 process3 = new Process();
                 process3.StartInfo.FileName = app3;
                 process3.Start();
   
                 Thread.Sleep(DelayTime4 * 1000);
                 process4 = new Process();
                 process4.StartInfo.FileName = app4;
                 process4.Start();
                  
                 Thread.Sleep(DelayTime5 * 1000);
                 process5 = new Process();
                 process5.StartInfo.FileName = app5;
                 process5.Start();
                 
                 Thread.Sleep(DelayTime6 * 1000);
                 process6 = new Process();
                 process6.StartInfo.FileName = app6;
                 process6.Start();

                 Thread.Sleep(DelayTime7 * 1000);
                 process7 = new Process();
                 process7.StartInfo.FileName = app7;
                 process7.Start();
               
                 Thread.Sleep(DelayTime8 * 1000);
                 process8 = new Process();
                 process8.StartInfo.FileName = app8;
                 process8.Start();
                
                 Thread.Sleep(DelayTime9 * 1000);
                 process9 = new Process();
                 process9.StartInfo.FileName = app9;
                 process9.Start();
                                
            }

            catch (Exception)
            { }
        }




        //----------------------------------------Registry Control -------------------------------------
        static string GetReg(string KeyName, int Length)
        {
            //Get Registry Value (string)

            //Add for registry string parameter
            string strValue = new string(' ', 4 * 64);
            // The buffer handed to the library holds 256 spaces, and the length argument is Length
            // shifted left by two, so the 128 used by Main becomes 512. The method returns the
            // same string object that was passed to the library call.
            PAC_Reg.RegGetString(KeyName, strValue, (uint)(Length << 2));
            return strValue;
        }


        static uint GetReg(string KeyName)
        {
            //Get Registry Value (DWORD)
            // Returns the DWORD exactly as the PAC_Reg library reports it. Callers convert it to
            // int themselves.
            return PAC_Reg.RegGetDWORD(KeyName);
        }

        //SetReg
        static void SetReg(string KeyName, string assignStr, int Length)
        {
            // The length is scaled the same way as in the string read, so a Length of 128 passes
            // 512 to RegSetString.
            PAC_Reg.RegSetString(KeyName, assignStr, (uint)(Length << 2));
        }

        static void SetReg(string KeyName, uint Val)
        {
            PAC_Reg.RegSetDWORD(KeyName, Val);
        }

        static bool FindReg(string KeyName)
        {
            // Returns the library's answer on whether the named key exists, without reading its
            // value.
            return PAC_Reg.RegKeyExist(KeyName);
        }
    }
}
