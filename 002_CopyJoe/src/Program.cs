/*
 * Entry point that hands a single ServiceCopyJoe instance to ServiceBase.Run, which blocks while
 * the Windows service control manager drives its start and stop.
 */
using System.ServiceProcess;

namespace CopyJoe
{
    static class Program
    {
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] 
			{ 
				new CopyJoe.ServiceCopyJoe() 
			};
            ServiceBase.Run(ServicesToRun);
        }
    }
}
