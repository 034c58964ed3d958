/*
 * Starts the desktop program by reading a module list from an XML file, loading each listed
 * assembly into one MEF container kept in Global, and initializing every exported module in
 * ascending Priority order. The working directory is set to the program's folder first, so
 * relative paths in the module list and in module configuration resolve there. A module whose
 * Initialize returns text has that text shown in a dialog, and startup continues with the next
 * module. On exit, the modules are disposed in the same order in which they were initialized.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Windows;
using SolnoVo.Contract;
using SolnoVo.Contract.Interface.Frame;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using GalaSoft.MvvmLight.Threading;

namespace SolnoVo
{
    /// <summary>
    /// 程序入口:按模块清单组建MEF容器,按Priority升序初始化各模块,登录模块最后显示登录窗体
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Starts empty, so OnExit has nothing to dispose if startup failed before the modules were
        /// collected.
        /// </summary>
        private List<IModule> _modules = new List<IModule>();

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // 各模块从当前目录读取配置文件
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            // Captures the UI thread's dispatcher. This must run on the UI thread before any
            // module marshals work back to it.
            DispatcherHelper.Initialize();

            // Each entry's Path names an assembly. A relative path resolves against the directory
            // set just above.
            Global.Catalogs = ConfigHelper.LoadFromFile<List<CataLogModel>>("ModuleCatalogConfig.xml");
            foreach (var catalog in Global.Catalogs)
            {
                catalog.Catalog = new AggregateCatalog(new AssemblyCatalog(catalog.Path));
            }
            // Stored in Global so that modules, and the tests, resolve each other's exports from
            // the same container.
            Global.Container = new CompositionContainer(new AggregateCatalog(Global.Catalogs.Select(x => x.Catalog)));

            // OrderBy is stable, so modules with equal Priority keep the order in which the
            // container returned them.
            _modules = Global.Container.GetExportedValues<IModule>().OrderBy(x => x.Priority).ToList();
            foreach (var module in _modules)
            {
                // An empty or null result counts as success. Any other text is shown to the user
                // but does not stop the loop.
                var message = module.Initialize();
                if (!string.IsNullOrEmpty(message))
                {
                    LantatoDialog.ShowMessage(message);
                }
            }
        }

        protected override void OnExit(ExitEventArgs e)
        {
            foreach (var module in _modules)
            {
                // Runs in initialization order, not reversed.
                module.Dispose();
            }
            base.OnExit(e);
        }
    }
}
