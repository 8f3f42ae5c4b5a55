/*
 * Drives Module through the life of a startup module. RecordingModule stores what the loader
 * passes to it and reports disposal through a public flag that the test sets by hand. The first
 * test runs StartModule, InitModule and ModifyRunningModule, then checks a disposal seen through
 * Status, then a second load that ShutDownModule ends. The second test expects StartModule to
 * answer false for a class that implements neither interface.
 */
using System.Collections;
using Xunit;

namespace Com.HP.App.HPTools.Tests
{
    /// <summary>
    /// A startup module that records what the loader asks of it.
    /// </summary>
    public class RecordingModule : IStartupModule, IModifyRunningOptions
    {
        public Hashtable Modules;
        public string[] Options;
        public bool Disposed;
        public bool ShutDownCalled;

        public void InitializeModule(Hashtable modules)
        {
            // The hashtable is kept so the test can check that the loader passes its own table.
            Modules = modules;
        }

        public void ShutDown()
        {
            ShutDownCalled = true;
        }

        /// <summary>
        /// Reads the public flag, so the test can fake a disposal without calling ShutDown.
        /// </summary>
        public bool ModuleDisposed
        {
            get { return Disposed; }
        }

        public void ModifyRunningOptions(string[] args)
        {
            Options = args;
        }

        public bool StartIfStopped
        {
            get { return true; }
        }
    }

    public class ModuleTests
    {
        [Fact]
        public void LoadsQueriesModifiesAndShutsDownAModule()
        {
            TestRoot.LoadPreferences();
            Hashtable loaded = new Hashtable();
            Module module = new Module(loaded);
            AppInitModule init = new AppInitModule();
            init.assembly = typeof(RecordingModule).Assembly.FullName;
            init.ClassName = typeof(RecordingModule).FullName;

            // StartModule is expected to be true while nothing is loaded, and false once the
            // module is running.
            Assert.True(module.StartModule(init));
            module.InitModule(init);
            RecordingModule first = (RecordingModule)module.StartupModule;
            Assert.Same(loaded, first.Modules);
            Assert.Equal(ModuleStatus.Running, module.Status);
            Assert.False(module.StartModule(init));
            module.ModifyRunningModule(new string[] { "-quiet" });
            Assert.Equal(new string[] { "-quiet" }, first.Options);

            // Setting the flag alone is expected to make Status Stopped and clear StartupModule,
            // without ShutDown being called.
            first.Disposed = true;
            Assert.Equal(ModuleStatus.Stopped, module.Status);
            Assert.False(first.ShutDownCalled);
            Assert.Null(module.StartupModule);

            // Loading again after the disposal gives a new instance, and ShutDownModule then
            // reaches that new instance.
            module.InitModule(init);
            RecordingModule second = (RecordingModule)module.StartupModule;
            module.ShutDownModule();
            Assert.True(second.ShutDownCalled);
            Assert.Equal(ModuleStatus.Stopped, module.Status);
        }

        [Fact]
        public void StartModuleIsFalseForAClassThatCannotModifyOptions()
        {
            TestRoot.LoadPreferences();
            AppInitModule init = new AppInitModule();
            init.assembly = typeof(object).Assembly.FullName;
            init.ClassName = typeof(object).FullName;

            Assert.False(new Module(new Hashtable()).StartModule(init));
        }
    }
}
