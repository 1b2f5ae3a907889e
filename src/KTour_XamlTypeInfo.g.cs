namespace KTour.KTour_XamlTypeInfo
{
    using global::System;
    using global::Windows.UI.Xaml.Markup;

    /// <summary>
    /// 앱의 형식을 Type 또는 전체 이름으로 찾아 IXamlType으로 돌려줍니다.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 4.0.0.0")]
    internal partial class XamlTypeInfoProvider
    {
        public IXamlType GetXamlTypeByType(Type type)
        {
            return type != null && type.Assembly == typeof(XamlTypeInfoProvider).Assembly ? new XamlUserType(type) : null;
        }

        public IXamlType GetXamlTypeByName(string typeName)
        {
            return GetXamlTypeByType(typeof(XamlTypeInfoProvider).Assembly.GetType(typeName));
        }
    }

    internal class XamlUserType : IXamlType
    {
        public XamlUserType(Type underlyingType)
        {
            UnderlyingType = underlyingType;
        }

        public string FullName { get { return UnderlyingType.FullName; } }

        public Type UnderlyingType { get; private set; }
    }
}
