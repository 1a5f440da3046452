using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvivo.AmalgamationTool.Configuration;
using Lorvivo.AmalgamationTool.Dialogs;
using Lorvivo.AmalgamationTool.Errors;
using Lorvivo.AmalgamationTool.Exceptions;
using Lorvivo.AmalgamationTool.Framework.Services;
using Lorvivo.AmalgamationTool.Misc;
using Lorvivo.AmalgamationTool.Schema;
using Lorvivo.AmalgamationTool.Session;
using Lorvivo.AmalgamationTool.Telemetry;
using Lorvivo.AmalgamationTool.Tracing.Application;
using Action = System.Action;

namespace Lorvivo.AmalgamationTool
{
	/// <summary>
	/// Single controller for the application: it starts up services and the main form, reports
	/// messages to the user, and counts errors and warnings during an amalgamation.
	/// </summary>
	internal sealed class ApplicationController : IUserNotify, IAmalgamationErrorHandler, IErrorNotifyService, IDisposable
	{
		private TraceSource _trace;
		private static ApplicationController _instance;
		private MainForm _mainForm;
		readonly ITelemetryLogger _telemetryLogger = new TelemetryLogger();
		private SchemaManager _schemaManager;
		private ISessionManager _sessionManager;

		private int _errorCount;
		private int _warningCount;

		public static ApplicationController Instance
		{
			get
			{
				// Singleton reference
				if (_instance == null)
				{
					// Not thread safe; it is expected to be first touched from the UI thread in
					// Main.
					_instance = new ApplicationController();
				}
				return _instance;
			}
		}

		public void Startup()
		{
			// Create and initialise the Tracing/Logging service
			ITraceService traceService = new TraceService();
			_trace = traceService[TraceSources.ApplicationSource];

			// Register the services
			ServiceLocator.Instance.RegisterService(typeof(ITraceService), traceService);
			// Registered before the main form exists, so anything that calls NotifyUser from here
			// on depends on _mainForm being set first.
			ServiceLocator.Instance.RegisterService(typeof(IUserNotify), this);

			// Create the SesssionManager
			_sessionManager = new SessionManager();

			// register the logger service
			ServiceLocator.Instance.RegisterService(typeof(ITelemetryLogger), typeof(TelemetryLogger));

			// register the service that will collect the errors
			ServiceLocator.Instance.RegisterService(typeof(IAmalgamationErrorHandler), this);

			// register the service that shows the exceptions of failing actions
			ServiceLocator.Instance.RegisterService(typeof(IErrorNotifyService), this);
			
			// register the TraceService type
			ServiceLocator.Instance.RegisterService(typeof(ITraceService), typeof(TraceService));

			// register the generic ActionManager, which will wrap controls with IAction interfaces
			ServiceLocator.Instance.RegisterService(typeof(global::AmalgamationTool.Framework.Actions.IActionManager), typeof(global::AmalgamationTool.Framework.Actions.ActionManager));

			// register the SesssionManager
			ServiceLocator.Instance.RegisterService(typeof(ISessionManager), _sessionManager);

			// register the service that will store details of user defined strategies
			ServiceLocator.Instance.RegisterService(typeof(ICustomStrategyManager), new CustomStrategyManager());

			// Create the MainForm and hook up the event handlers
			Application.EnableVisualStyles();
			// Must run before the first control is created, so it comes before the MainForm
			// constructor.
			Application.SetCompatibleTextRenderingDefault(false);
			// The form must exist before the first NotifyUser call, because NotifyUser writes to
			// it directly.
			_mainForm = new MainForm(_telemetryLogger);

			// Read the configuration from the standard app.config
			NotifyUser("Application Startup");
			try
			{
				if (AmalgamationSection.Instance == null)
				{
					NotifyUser("No Record section declared in app.config, using defaults");
				}
				else
				{
					// initialise schema library
					if (AmalgamationSection.Instance.Schemas != null && AmalgamationSection.Instance.Schemas.Count > 0)
					{
						// Schema updates are checked here, during startup, before the message loop
						// runs.
						InitialiseSchemas();
						// hand the schemaset to the session manager to validate the input records

						_sessionManager.SchemaSet = _schemaManager.SchemaSet;
					}
					else
					{
						NotifyUser("No schemas declared in app.config, input and output files will not be checked for schema validity");
					}

					// Initialise the strategy providers
					if (AmalgamationSection.Instance.Strategies != null && AmalgamationSection.Instance.Strategies.Count > 0)
					{
						InitialiseStrategies();
					}
				}
			}
			catch (ConfigurationErrorsException ex)
			{
				//track error in telemetry
				var errProperties = new Dictionary<string, string>
				{
					{"Configuration Error", ex.Message}
				};
				_telemetryLogger.LogTelemetry("Exception", errProperties);
				ErrorDialog.ShowError(ex);
			}

			// These handlers are attached after the configuration is read, so Load has not fired
			// yet when they are hooked up.
			_mainForm.Load += MainFormLoaded;
			_mainForm.Closing += MainFormClosing;
			_mainForm.Closed += MainFormClosed;

			// Start processing Windows messages
			Application.Run(_mainForm);
		}

		public void Shutdown()
		{
			_mainForm.Close();
		}

		public void AddInputFiles(string[] fileNames)
		{
			_sessionManager.AddInputFiles(fileNames);
		}

		public void ClearInputFiles()
		{
			_sessionManager.ClearInputFiles();
		}

		public async Task AmalgamateFilesAsync(string fileName)
		{
			try
			{
				// The counters are reset on every run because AddError increments them while files
				// are merged.
				_errorCount = 0;
				_warningCount = 0;

				try
				{
					Bump(this, "Amalgamating ...");
					await _sessionManager.AmalgamateFiles(fileName, _telemetryLogger);
					var provider = _telemetryLogger.GetProviderFromMergeFile(fileName);
					var properties = new Dictionary<string, string> {
							{"Processing Errors" , _errorCount.ToString()},
							{"Processing Warnings", _warningCount.ToString()}
							};
					// The event name is prefixed with the provider read back from the output file.
					_telemetryLogger.LogTelemetry(provider + " Processing Complete", properties);
					NotifyUser(string.Format("Complete: {0} errors; {1} warnings", _errorCount, _warningCount));
				}
				catch (FatalAmalgamationException ex)
				{
					var errProperties = new Dictionary<string, string>
					{
						{"Fatal Error", ex.Message}
					};
					_telemetryLogger.LogTelemetry("Error", errProperties);
					NotifyUser(string.Format("Fatal Error: {0}", ex.Message), TraceEventType.Error);
					NotifyUser("The amalgamation process cannot continue.");
				}
				finally
				{
					// Always pairs with the Bump above, so the busy indicator is cleared even
					// after a fatal error.
					UnBump(this);
				}
			}
			catch (Exception ex)
			{
				NotifyUser(string.Format("Unexpected Error: {0}", ex.Message), TraceEventType.Error);
				NotifyUser("The amalgamation process cannot continue.");
			}
		}

		private void MainFormLoaded(object sender, EventArgs e)
		{
		}

		private void MainFormClosing(object sender, CancelEventArgs e)
		{

		}

		private void MainFormClosed(object sender, EventArgs e)
		{
			Cleanup();
		}

		private void Cleanup()
		{
			// Detached first so this object is not kept alive by the form while it is being
			// disposed.
			_mainForm.Closed -= MainFormClosed;

			ServiceLocator.Instance.SafeInvoke<ITraceService>(s => s.Dispose());

			Dispose();
		}

		private void InitialiseSchemas()
		{
			_schemaManager = new SchemaManager();
			var updateUris = new List<Uri>();
			foreach (SchemaLocation schema in AmalgamationSection.Instance.Schemas)
			{
				// An existing local path, or anything that is not an absolute URI, is made absolute
				// and turned into a file URI.
				if (File.Exists(schema.UpdateUri) || !Uri.TryCreate(schema.UpdateUri, UriKind.Absolute, out _))
				{
					updateUris.Add(new Uri(Path.GetFullPath(schema.UpdateUri)));
				}
				else
				{
					updateUris.Add(new Uri(schema.UpdateUri));
				}
			}
			_schemaManager.Name = AmalgamationSection.Instance.Name;
			_schemaManager.UpdateUris = updateUris;
			_schemaManager.CheckForUpdates();
		}

		private void InitialiseStrategies()
		{
			var identityProvider = new ElementIdentityStrategyProvider();
			var equalityProvider = new ElementEqualityStrategyProvider();
			// loop through the core strategies defined in the app.config
			foreach (Item strategy in AmalgamationSection.Instance.Strategies)
			{
				if (strategy.Identity != null)
				{
					// Listed child values take precedence; a type name is used only when no values
					// are given.
					if (strategy.Identity.Values != null && strategy.Identity.Values.Count > 0)
					{
						// item is an identity strategy defined by one or more child attributes
						// a simple identity strategy is used
						var values = strategy.Identity.Values.Cast<string>().ToList();
						var identityStrategy = new SimpleElementIdentityStrategy(values);
						identityProvider.RegisterStrategy(strategy.XPath, identityStrategy);
					}
					else
					{
						if (!string.IsNullOrEmpty(strategy.Identity.TypeName))
						{
							// identity strategy has been defined by a type name
							// type should implement IElementIdentityStrategy

							// use a try catch block as the instantiation of the type /could/ throw an exception
							try
							{
								identityProvider.RegisterStrategy(strategy.XPath, strategy.Identity.TypeName);
							}
							catch (Exception ex)
							{
								// Wrapping the failure as a configuration error lets Startup's
								// handler report it and continue.
								throw new ConfigurationErrorsException(string.Format("The type '{0}' is specified as a custom identity strategy, but could not instantiated. See InnerException.", strategy.Identity.TypeName), ex);
							}
						}
					}
				}

				if (strategy.Equality != null)
				{
					if (!string.IsNullOrEmpty(strategy.Equality.TypeName))
					{
						// equality strategy has been defined by a type name
						// type should implement IElementEqualityStrategy
						if (strategy.Equality.IgnoreCase)
							throw new ConfigurationErrorsException("IgnoreCase attribute is not valid with an equality strategy that is specified by name");
						// use a try catch block as the instantiation of the type /could/ throw an exception
						try
						{
							equalityProvider.RegisterStrategy(strategy.XPath, strategy.Equality.TypeName);
						}
						catch (Exception ex)
						{
							throw new ConfigurationErrorsException(string.Format("The type '{0}' is specified as a custom equality strategy, but could not instantiated. See InnerException.", strategy.Equality.TypeName), ex);
						}
					}
					else
					{
						// With neither a type name nor IgnoreCase, nothing is registered for this
						// XPath.
						if (strategy.Equality.IgnoreCase)
						{
							equalityProvider.RegisterStrategy(strategy.XPath, new CaseInsensitiveElementEqualityStrategy());
						}
					}
				}
			}

			NotifyUser(string.Format("Loaded {0} identity strategies", identityProvider.Count));
			NotifyUser(string.Format("Loaded {0} equality strategies", equalityProvider.Count));

			// The providers are registered only after every entry loads; a configuration error
			// part way stops them being registered at all.
			ServiceLocator.Instance.RegisterService(typeof(IElementIdentityStrategyProvider), identityProvider);
			ServiceLocator.Instance.RegisterService(typeof(IElementEqualityStrategyProvider), equalityProvider);
		}

		#region IUserNotify Members

		public void NotifyUser(in string message, in TraceEventType type = TraceEventType.Information,
			in TraceSource source = null)
		{

			_mainForm.NotifyUser(type, message);
			// Falls back to the application trace source; before Startup sets _trace, nothing is
			// traced.
			var writeTo = source ?? _trace;
			writeTo?.TraceEvent(type, 0, message);
		}

		#endregion

		#region Form BumpService 

		public void Bump(object sender, string label)
		{
			_mainForm.Bump(sender, label);
		}

		public void UnBump(object sender)
		{
			_mainForm.UnBump(sender);
		}

		#endregion


		#region IAmalgamationErrorHandler Members

		public void AddError(IAmalgamationError error)
		{
			// Every level below Error, whatever it is, is counted as a warning.
			if (error.ErrorLevel >= ErrorLevel.Error)
			{
				_errorCount++;
			}
			else
			{
				_warningCount++;
			}
			
			_mainForm.ShowError(error);
		}

		public void AddErrors(IAmalgamationErrorCollection errors)
		{
			foreach (var error in errors)
			{
				AddError(error);
			}
		}

		#endregion

		#region IErrorNotifyService Members

		public void NotifyError(Exception error)
		{
			ErrorDialog.ShowError(error);
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			_mainForm?.Dispose();
		}

		#endregion
	}
}
