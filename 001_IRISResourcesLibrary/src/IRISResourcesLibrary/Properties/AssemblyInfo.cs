using System.Windows;

// Тема элементов управления библиотеки лежит в Themes/Generic.xaml этой сборки.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
