/*
 * Boots the WPF shell on Prism with Unity. The constructor routes Trace output to a log listener
 * and sets the UI thread's culture to en-US. OnStartup then refuses a second running copy, logs
 * version data, hooks three unhandled-exception handlers, scans recent system errors and applies
 * language and theme before handing control to Prism's bootstrap. That bootstrap calls back into
 * RegisterTypes, CreateModuleCatalog, ConfigureViewModelLocator and CreateShell, which fill the
 * container from ModuleContainer, load modules from a Modules folder and resolve MainWindow.
 * OnExit removes the handlers added in OnStartup and writes a closing log line.
 */
using Core.Tracing;
using Core.Tracing.Enum;
using Module.Base;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Mvvm;
using Prism.Unity;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;
using Utilities;
using Utilities.Config;
using Utilities.ThreadInvoke;
using Resource.Utilities;
using System.Text;
using Project.Shell.Utilities;

namespace Project.Shell
{
    public partial class App : PrismApplication
    {
        private string versionText = "";
        private string releaseDate = "";

        /////////////////////////////////////////////////////////////
        public App()
        {
            // Once the listener is in Trace.Listeners, every Trace call in the program reaches it.
            // AutoFlush makes each write flush at once, so lines written just before a crash are
            // not left in a buffer.
            global::Utilities.Log.LogListener loglistener = new global::Utilities.Log.LogListener();
            Trace.Listeners.Add(loglistener);
            Trace.AutoFlush = true;

            // Only the thread that builds App gets en-US for formatting and resource lookup. Doing
            // it in the constructor makes it hold before OnStartup runs and before any window is
            // created.
            CultureInfo cultureInfo = new CultureInfo("en-US");
            Thread.CurrentThread.CurrentCulture = cultureInfo;
            Thread.CurrentThread.CurrentUICulture = cultureInfo;

        }

        protected override void OnStartup(StartupEventArgs e)
        {

            // A second copy stops here, before base.OnStartup, so it never runs Prism's bootstrap,
            // creates no shell and submits no startup event.
            if (ProcessHasBeenlaunched())
            {
                Application.Current.Shutdown();
                return;
            }

            //程序启动

            Trace.TraceInformation("---------------------" + AppDomain.CurrentDomain.FriendlyName + " Startup---------------------");
            Trace.TraceInformation("Is64BitProcess: " + string.Format("{0}", Environment.Is64BitProcess));
            // The version logged here comes from the Product_Version_GA resource, the same key
            // that Init later stores as TrackVersion.
            Trace.TraceInformation("Version: " + Resource.Utilities.ResourceManager.GetResourceValue("Product_Version_GA"));
            Trace.TraceInformation("Release Date: " + Resource.Utilities.ResourceManager.GetResourceValue("Product_ReleaseDate"));
            // The handlers are attached before Init and base.OnStartup so that unhandled failures
            // in those steps reach them; OnExit removes these same three.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            DispatcherUnhandledException += new DispatcherUnhandledExceptionEventHandler(App_DispatcherUnhandledException);
            TaskScheduler.UnobservedTaskException += new EventHandler<UnobservedTaskExceptionEventArgs>(TaskScheduler_UnobservedTaskException);
            WriteSystemLog();

            //初始化
            Init();
            

            // Prism's bootstrap runs inside this call, after Init has set language and theme, so
            // the shell window resolved by CreateShell is built with both already in place.
            base.OnStartup(e);
            // From here RG answers the modules' registration checks and device commits.
            _ = RG.Instance;
            // The startup action is submitted only after the bootstrap returns, so an exception
            // thrown out of base.OnStartup leaves it unsent.
            TracingUserAction.Instance.SubmitAction(EventCategory.Option, EventAction.AppStartup, "Success");
        }

        /// <summary>
        /// Counts running processes that have this process's name; more than one means another copy
        /// is running, which is handed to Win32API.HandleRunningInstanceForeground and reported as
        /// true. Any exception while listing processes is logged and yields false, so startup goes
        /// on.
        /// </summary>
        private bool ProcessHasBeenlaunched()
        {
            //防止开启多个程序
            try
            {
                Process[] processes = Process.GetProcesses();

                string AppProcessName = Process.GetCurrentProcess().ProcessName;

                // Matching is by process name only, so any process with the same executable name
                // counts, whatever folder it runs from.
                var filterProcess = processes.Where(p => p.ProcessName == AppProcessName);

                if (filterProcess != null && filterProcess.Count() > 1)
                {
                    Trace.TraceWarning("program has started");
                    // The current process is among the matches, so its Id is excluded to pick
                    // another copy to pass to HandleRunningInstanceForeground.
                    var process = filterProcess.FirstOrDefault(p => !(p.Id == Process.GetCurrentProcess().Id));

                    if (process != null)
                    {
                        Win32API.HandleRunningInstanceForeground(process);
                    }

                    return true;
                }
            }
            catch (Exception e)
            {
                Trace.TraceError("GetDeviceItem Processes Exception, message:" + e.Message);
            }

            return false;
        }

        /// <summary>
        /// Reads the tracking source after AnalysisStartupArguments runs, picks a start language
        /// from it when IsFormExtra is set, and applies the language and the blue theme. It then
        /// copies version and source data to TracingUserAction and asks PartitionTool for its file
        /// filter.
        /// </summary>
        private void Init()
        {
            //解析参数
            GoogleSubmitManager.AnalysisStartupArguments();
            string language = "";

            // The IsFormExtra flag is cleared at once, so the new-user event and the language
            // choice from the tracking source happen on the launch that finds the flag set, not on
            // later ones.
            if (ConfigTool.Instance.GetValveOfRoot<bool>(CRootKey.IsFormExtra))
            {
                ConfigTool.Instance.SetValueOfRoot(CRootKey.IsFormExtra, false);
                TracingUserAction.Instance.SubmitAction(EventCategory.Option, EventAction.NewUserFromShell, "Success");
                // These are substring tests in a fixed order, so the first match wins: a source
                // like "shop_de" gives de-DE, while one containing both "ar" and "de" gives ar-AR,
                // and with no match language stays empty.
                if (GoogleSubmitManager.trackSource.Contains("ar"))
                {
                    language = "ar-AR";
                }
                else if(GoogleSubmitManager.trackSource.Contains("de"))
                {
                    language = "de-DE";
                }
                else if (GoogleSubmitManager.trackSource.Contains("es"))
                {
                    language = "es-MX";
                }
                else if (GoogleSubmitManager.trackSource.Contains("fr"))
                {
                    language = "fr-FR";
                }
                else if (GoogleSubmitManager.trackSource.Contains("jp"))
                {
                    language = "ja-JP";
                }
            }
            // With no language from the tracking source or the saved setting, the shell starts in German.
            if (string.IsNullOrEmpty(language) && string.IsNullOrEmpty(ConfigTool.Instance.GetValueOfNode<string>(CRootKey.Common, CSecondNodeKey.Language)))
            {
                language = "de-DE";
            }

            // When a saved language exists and no source matched, the empty string is passed on
            // unchanged; what happens then is up to LanguageSwitchTool.
            LanguageSwitchTool.Instance.SetLanguage(language);
            ThemeSwitchTool.Instance.SetTheme(SkinType.Blue);

            //stastic
            TracingUserAction.Instance.AppVersion = ResourceManager.GetResourceValue("Product_Version");
            TracingUserAction.Instance.TrackVersion = ResourceManager.GetResourceValue("Product_Version_GA");
            // TrackSource is copied outside the IsFormExtra block, so it holds the parsed source
            // whether or not the flag was set.
            TracingUserAction.Instance.TrackSource = GoogleSubmitManager.trackSource;

            //获取文件过滤器
            PartitionScan.Utilities.PartitionTool.Instance.GetFileFilter();
        }

        //读取系统"Application"事件日志中最近的错误并写入程序日志
        void WriteSystemLog()
        {
            // The event-log scan runs inside FunctionInvoke.InvokeByThread under the name
            // WriteSystemLogThread rather than inline in OnStartup.
            FunctionInvoke.InvokeByThread(() =>
            {
                StringBuilder sbStr = new StringBuilder();
                EventLog eventlog = new EventLog("Application");
                EventLogEntryCollection logCollection = eventlog.Entries;
                // The leading empty line puts the first system entry on a line of its own in the
                // trace output.
                sbStr.AppendLine();
                //从后往前读取Error log
                for (int i = logCollection.Count - 1; i >= 0; i--)
                {
                    // Entries are read newest first, and the loop stops at the first one written
                    // more than 10 hours ago, which relies on the log keeping entries in time
                    // order. For example, at 15:00 an entry from 04:00 gives 04:00 plus 10 h =
                    // 14:00, which is before 15:00, so the scan ends.
                    if (!(logCollection[i].TimeWritten.AddHours(10) >= DateTime.Now))
                    {
                        break;
                    }
                    // Only Error entries are copied; warnings and information entries inside the
                    // 10-hour window are skipped.
                    if (logCollection[i].EntryType == EventLogEntryType.Error)
                    {
                        sbStr.AppendLine("System log: " + logCollection[i].Message);
                    }
                }
                if (sbStr.Length > 0)
                {
                    Trace.TraceWarning(sbStr.ToString());
                }
            }, "WriteSystemLogThread");
        }

        /// <summary>
        /// Logs the exception and marks it observed, which keeps it from being rethrown when the
        /// task is finalized under configurations that escalate unobserved task exceptions.
        /// </summary>
        void TaskScheduler_UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            Trace.TraceError(string.Format("task exception: {0}", e.Exception));
            e.SetObserved();
        }

        /// <summary>
        /// Setting Handled keeps the dispatcher running, so an exception on the UI thread is only
        /// logged and the application stays open.
        /// </summary>
        void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            Trace.TraceError(string.Format("app dispatcher exception: {0}", e.Exception));
            e.Handled = true;
        }
        /// <summary>
        /// Builds a crash report headed by versionText, releaseDate and the domain's setup paths,
        /// then adds the exception's message and stack. The report goes out through Trace, where
        /// AutoFlush writes it at once.
        /// </summary>
        void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            StringBuilder sbStr = new StringBuilder();
            AppDomainSetup setup = (sender as AppDomain).SetupInformation;
            sbStr.AppendLine("Application crash infomation:");
            sbStr.Append("Version:" + versionText + "    ReleaseDate:" + releaseDate + "\r\n");
            sbStr.Append("====================================================\r\n");
            sbStr.Append(setup.AppDomainManagerAssembly + "\r\n");
            sbStr.Append(setup.ApplicationBase + "\r\n");


            // IO and out-of-memory exceptions get only their own message and stack, with no inner
            // exception.
            if (e.ExceptionObject is IOException || e.ExceptionObject is OutOfMemoryException)
            {
                Exception baseException = e.ExceptionObject as Exception;
                sbStr.Append("Exception:" + baseException.Message + "\r\n");
                sbStr.Append("StackTrace:" + baseException.StackTrace + "\r\n");
                Trace.TraceError(sbStr.ToString());
            }
            else
            {
                // For a TypeInitializationException, the failing static constructor's own
                // exception sits in InnerException, so one level of it is added.
                TypeInitializationException exception = e.ExceptionObject as TypeInitializationException;

                if (exception != null)
                {
                    sbStr.Append("This is a TypeInitializationException.\r\n");
                    sbStr.Append("Exception:" + exception.Message + "\r\n");
                    sbStr.Append("StackTrace:" + exception.StackTrace + "\r\n");
                    if (exception.InnerException != null)
                    {
                        sbStr.Append("TypeInitializationException.InnerException.\r\n");
                        sbStr.Append("Exception:" + exception.InnerException.Message + "\r\n");
                        sbStr.Append("StackTrace:" + exception.InnerException.StackTrace + "\r\n");
                    }
                    Trace.TraceError(sbStr.ToString());
                }
                else
                {
                    // Any other exception also gets just one level of InnerException; deeper
                    // nesting is not written.
                    Exception exp = e.ExceptionObject as Exception;
                    sbStr.Append("Exception:" + exp.Message + "\r\n");
                    sbStr.Append("StackTrace:" + exp.StackTrace + "\r\n");

                    if (exp.InnerException != null)
                    {
                        sbStr.Append("Exception.InnerException.\r\n");
                        sbStr.Append("Exception:" + exp.InnerException.Message + "\r\n");
                        sbStr.Append("StackTrace:" + exp.InnerException.StackTrace + "\r\n");
                    }
                    Trace.TraceError(sbStr.ToString());

                }
            }
        }

        /// <summary>
        /// Resolving through the container lets it build MainWindow, whose field initializer reads
        /// ServiceLocator.Current when the window is created.
        /// </summary>
        protected override Window CreateShell()
        {
            return Container.Resolve<MainWindow>();
        }

        /// <summary>
        /// The explicit pair is registered before base.ConfigureViewModelLocator and is consulted
        /// ahead of Prism's naming convention, so view-model lookup for MainWindow yields
        /// MainWindowViewModel, the type its Loaded handler casts DataContext to.
        /// </summary>
        protected override void ConfigureViewModelLocator()
        {
            ViewModelLocationProvider.Register<MainWindow, MainWindowViewModel>();

            base.ConfigureViewModelLocator();
        }

        protected override IModuleCatalog CreateModuleCatalog()
        {
            // Modules come from a Modules folder beside the executable. CreateDirectory does
            // nothing when the folder exists and creates it otherwise, so the catalog always has a
            // folder to scan, even an empty one.
            string directory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Modules");
            Directory.CreateDirectory(directory);

            return new DirectoryModuleCatalog { ModulePath = directory };
        }
        /// <summary>
        /// Registers types for the App - Impl
        /// </summary>
        /// <param name="containerRegistry"></param>
        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // All shell registrations come from ModuleContainer, which receives Prism's registry
            // here.
            ModuleContainer globalContainer = new ModuleContainer();
            globalContainer.RegisterTypes(containerRegistry);
        }


        /// <summary>
        /// App退出调用
        /// </summary>
        /// <param name="e"></param>
        protected override void OnExit(ExitEventArgs e)
        {
            // Removing with new delegate instances works because delegates compare equal by target
            // and method, so each line drops the handler added in OnStartup.
            AppDomain.CurrentDomain.UnhandledException -= new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            DispatcherUnhandledException -= new DispatcherUnhandledExceptionEventHandler(App_DispatcherUnhandledException);
            TaskScheduler.UnobservedTaskException -= new EventHandler<UnobservedTaskExceptionEventArgs>(TaskScheduler_UnobservedTaskException);
            Trace.TraceInformation("---------------------" + AppDomain.CurrentDomain.FriendlyName + " Exit---------------------\r\n");
            base.OnExit(e);
        }
    }
}
