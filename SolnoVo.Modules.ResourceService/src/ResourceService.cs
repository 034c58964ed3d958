/*
 * Swaps the application-wide WPF theme and language resource dictionaries at runtime and applies
 * the saved choices at startup. ResourceService is exported through MEF as IResourceService, and
 * ResourceServiceModule, exported as IModule, resolves it from Container. Each setter removes the
 * merged dictionary whose source path contains the matching component XAML name, then adds one
 * loaded from an assembly named after the value. Initialize applies the product setting's theme
 * first, then the language from the user settings file.
 */
namespace SolnoVo.Modules.ResourceService {
    using SolnoVo.Contract.Interface.ResourceService;
    using SolnoVo.Infrastructure.Helper;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Windows;
    using static SolnoVo.Contract.Global;
    using SolnoVo.Contract.Interface.DataService;
    using SolnoVo.Contract.Interface.LogService;
    using SolnoVo.Contract.Interface.Frame;
    using SolnoVo.Contract.Models.More;
    using System.IO;

    [Export(typeof(IResourceService))]
    public class ResourceService : IResourceService {
        /// <summary>
        /// Holds the last name passed to SetTheme. It is assigned before the dictionaries change,
        /// so GetTheme reports the requested name even if loading the new dictionary throws.
        /// </summary>
        private string _theme = "Default";

        public bool SetTheme(string theme) {
            _theme = theme;
            var merged = Application.Current.Resources.MergedDictionaries;
            // Only the first dictionary whose source contains this path is removed, so the old
            // theme goes and the new one is added at the end of the merged list.
            var themeDictionary = merged.FirstOrDefault(x => x.Source.OriginalString.Contains("component/Theme.xaml"));
            merged.Remove(themeDictionary);
            // The theme name picks the assembly: "Dark" gives
            // /SolnoVo.Themes.Dark;component/Theme.xaml.
            merged.Add(new ResourceDictionary {
                Source = new Uri(string.Format("/SolnoVo.Themes.{0};component/Theme.xaml", theme), UriKind.Relative)
            });
            // The result is always true; a failed load surfaces as an exception, which Initialize
            // catches and logs.
            return true;
        }

        public bool SetLanguage(string lanauage) {
            var merged = Application.Current.Resources.MergedDictionaries;
            var lanuageDictionary = merged.FirstOrDefault(x => x.Source.OriginalString.Contains("component/Language.xaml"));
            merged.Remove(lanuageDictionary);
            // The language name picks the assembly: "en-US" gives
            // /SolnoVo.Langusages.en-US;component/Language.xaml.
            merged.Add(new ResourceDictionary {
                Source = new Uri(string.Format("/SolnoVo.Langusages.{0};component/Language.xaml", lanauage), UriKind.Relative)
            });
            return true;
        }

        public string GetTheme() {
            return _theme;
        }
    }

    [Export(typeof(IModule))]
    public class ResourceServiceModule : IModule, IDisposable {

        public void Dispose() {
        }

        /// <summary>
        /// Returns an empty string on success, or a localized message after logging the exception.
        /// </summary>
        public string Initialize() {
            //初始化主题设置
            var productConfigModel = Container.GetExportedValue<IDataService>().GetProductSettingModel();
            // An empty name or "Default" leaves the theme dictionaries untouched.
            if (!string.IsNullOrWhiteSpace(productConfigModel.Theme) && productConfigModel.Theme != "Default") {
                try {
                    if (!string.IsNullOrWhiteSpace(productConfigModel.Theme))
                        Container.GetExportedValue<IResourceService>().SetTheme(productConfigModel.Theme);
                } catch (Exception ex) {
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                    // A failed theme swap returns here, so the language step is skipped.
                    return ResourceHelper.ToResourceString("主题参数设置异常");
                }
            }

            //存在配置文件的情况，才初始化
            if (!File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserSettingConfig.xml"))) {
                // Without this file in the base directory, the language is not applied.
                return "";
            }

            //初始化语言设置
            var userSettingModel = ConfigHelper.LoadFromFile<UserSettingModel>("UserSettingConfig.xml");
            // An empty language or "zh-CN" leaves the language dictionary untouched.
            if (!string.IsNullOrWhiteSpace(userSettingModel.Lanauage) && userSettingModel.Lanauage != "zh-CN") {
                try {
                    if (!string.IsNullOrWhiteSpace(userSettingModel.Lanauage))
                        Container.GetExportedValue<IResourceService>().SetLanguage(userSettingModel.Lanauage);
                } catch (Exception ex) {
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                    return ResourceHelper.ToResourceString("语言参数设置异常");
                }
            }
            return "";
        }

        public decimal Priority {
            get { return 1M; }
        }
    }
}
