#region Using directives

using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using Com.HP.App.HPTools.HPDebug;


#endregion


namespace Com.HP.App.HPTools
{

	/// <summary>
	/// Summary description for Module
	/// </summary>
	public class Module
	{
		/// <summary>
		/// Holds at most one loaded module and is null before InitModule and after ShutDownModule.
		/// </summary>
		private IStartupModule _theModule;
		private ModuleStatus _moduleStatus;
		private Hashtable _loadedModules;

		[ DllImportAttribute ( "kernel32.dll" )]
		private static extern int SetProcessWorkingSetSize( IntPtr process , int minimumWorkingSetSize , int maximumWorkingSetSize );

		public Module(Hashtable loadedModules)
		{
			_loadedModules = loadedModules;
			_moduleStatus = ModuleStatus.Stopped;
		}

		/// <summary>
		/// The Hashtable indexer returns null for a key that is not present.
		/// </summary>
		public object this[string key]
		{
			get{return _loadedModules[key];}
		}

		public IStartupModule StartupModule
		{
			get{return _theModule;}
		}

		public ModuleStatus Status
		{
			// Reading Status has a side effect. Once the module reports itself disposed, this runs
			// ShutDownModule, which sets Stopped and forces a garbage collection.
			get
			{
				if (_theModule != null)
				{
					if (_theModule.ModuleDisposed)
					{
						ShutDownModule();
					};
				}
				return _moduleStatus;
			}
		}


		public void InitModule(AppInitModule module)
		{
			// LoadAssembly
			Assembly theAssembly = Assembly.Load(module.assembly);

			// Create an instance of the module and
			// cast it to IStartupModule
			Type moduleType = theAssembly.GetType(module.ClassName);
			// If the class is not found, GetType returns null and CreateInstance throws. Load,
			// create and cast failures all propagate to the caller.
			_theModule = (IStartupModule) Activator.CreateInstance(moduleType);

			//interface method
			_theModule.InitializeModule(_loadedModules);
			// Set only after InitializeModule returns, so a module that throws leaves the status
			// unchanged.
			_moduleStatus = ModuleStatus.Running;

			this.RefreshMemory();
		}



		/// <summary>
		/// This method creates an instance of the module's class while the
		/// module is stopped and returns true if the module asks to be
		/// started when stopped.  Otherwise it returns false.
		/// </summary>
		public bool StartModule(AppInitModule module)
		{
			if(_moduleStatus == ModuleStatus.Stopped)
			{
				try
				{
					// LoadAssembly
					Assembly theAssembly = Assembly.Load(module.assembly);

					// Create an instance of the module and
					// cast it to IModifyRunningOptions
					Type moduleType = theAssembly.GetType(module.ClassName);
					// A throwaway instance is created only to read StartIfStopped. It is never
					// stored or shut down.
					IModifyRunningOptions theHPToolsModule =
						(IModifyRunningOptions)Activator.CreateInstance(
						moduleType);

					//start=interface method for use
					if(theHPToolsModule.StartIfStopped == true)
						return true;
				}
				catch(Exception ex)
				{
					// Any load, creation or cast failure is logged and reported as false.
					DebugOutput.WriteLine(
						"Module.StartModule(), {0}",
						(int)ModuleDebugLevels.mdl_trace,
						ex.Message);
				}
			}//end if status is stopped

			return false;
		}

		/// <summary>
		/// This method activates the 'ModifyRunningOptions' function defined
		/// in the HPTools Module.
		/// </summary>
		public void ModifyRunningModule(String [] args)
		{
			// Does nothing when no module is loaded or when the module does not implement
			// IModifyRunningOptions.
			IModifyRunningOptions theHPToolsModule = _theModule as IModifyRunningOptions;
			if(theHPToolsModule != null)
			{
				//this simply calls the IModifyRunningOptions.ModifyRunningOptions method
				theHPToolsModule.ModifyRunningOptions(args);
			}
		}


		public void ShutDownModule()
		{
			if (_theModule != null)
			{
				// A module that has already disposed itself is not asked to shut down again.
				if (!_theModule.ModuleDisposed)
				{
					_theModule.ShutDown();
				};
			}
			// Runs even when no module is loaded, so a repeated call only resets the status and
			// collects again.
			_theModule = null;
			_moduleStatus = ModuleStatus.Stopped;
			this.RefreshMemory();
		}

		protected void RefreshMemory()
		{
			// The stored values must be boxed IntPtr. Anything else makes the unboxing cast throw
			// here, outside the try, so the exception reaches the caller.
			int minSetSize = ((IntPtr)Preferences.GetValue("MinWorkingSet")).ToInt32();
			int maxSetSize = ((IntPtr)Preferences.GetValue("MaxWorkingSet")).ToInt32();


			//
			// Make the garbage collector run.
			// We are having problems when we use [FormControlName].Dispose().
			// When we use Dispose(), the memory goes back to the
			// original point (when it loaded the module) but after a
			// while it is using a lot of memory.
			// We are hoping that by manually cleaning up the memory
			// things won't get too bloated.
			//
			try
			{
				GC.Collect();
				// Waiting for finalizers lets the memory they release be reclaimed before the
				// working set is trimmed.
				GC.WaitForPendingFinalizers();

				//
				// Give back memory to the OS if possible
				//
				if(System.Environment.OSVersion.Platform == PlatformID.Win32NT)
				{
					// SetProcessWorkingSetSize is available only on the NT line of Windows, hence
					// the platform check.
					SetProcessWorkingSetSize(System.Diagnostics.Process.GetCurrentProcess().Handle, minSetSize, maxSetSize);
				}
			}
			catch(Exception ex)
			{
				DebugOutput.WriteLine(
					"FrameworkUIForm.RefreshMemory(): {0}",
					(int)ModuleDebugLevels.mdl_trace,
					ex.Message);
			}
		}
	}
}
