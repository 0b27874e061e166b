namespace Corners.Rules {
    using ComponentModel=System.ComponentModel;
    using Resources=System.Resources;
    using Diagnostics=System.Diagnostics;
    using Globalization=System.Globalization;

    [Diagnostics::DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder","4.0.0.0")]
    internal class RuleMessages
    {
        private static Resources::ResourceManager resourceMan;
        private static Globalization::CultureInfo resourceCulture;
        internal RuleMessages()
        {
        }

        [ComponentModel::EditorBrowsableAttribute(ComponentModel::EditorBrowsableState.Advanced)]
        internal static Resources::ResourceManager ResourceManager
        {
            get
            {
                if(object.ReferenceEquals(resourceMan,null))
                {
                    global::System.Resources.ResourceManager temp=new global::System.Resources.ResourceManager("CornersEngine.SR",typeof(RuleMessages).Assembly);
                    resourceMan=temp;
                }
                return resourceMan;
            }
        }

        [ComponentModel::EditorBrowsableAttribute(ComponentModel::EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture=value;
            }
        }

        internal static string BlackCheckersMissing
        {
            get
            {
                return ResourceManager.GetString("CornersRules_BlackCheckersMustPresentOnTheBoard",resourceCulture);
            }
        }

        internal static string BlackStillHomeOnMove
        {
            get
            {
                return ResourceManager.GetString("CornersRules_BlackIsStillInTheHomeOnMove",resourceCulture);
            }
        }

        internal static string OnlyMenMustPresent
        {
            get
            {
                return ResourceManager.GetString("CornersRules_OnlyMansMustPresentOnTheBoard",resourceCulture);
            }
        }

        internal static string WhiteCheckersMissing
        {
            get
            {
                return ResourceManager.GetString("CornersRules_WhiteCheckersMustPresentOnTheBoard",resourceCulture);
            }
        }

        internal static string WhiteStillHomeOnMove
        {
            get
            {
                return ResourceManager.GetString("CornersRules_WhiteIsStillInTheHomeOnMove",resourceCulture);
            }
        }

        internal static string Corners3x3
        {
            get
            {
                return ResourceManager.GetString("CornersRules3x3_Corners3x3",resourceCulture);
            }
        }

        internal static string Corners3x3Files
        {
            get
            {
                return ResourceManager.GetString("CornersRules3x3_Corners3x3Files",resourceCulture);
            }
        }

        internal static string Corners4x3
        {
            get
            {
                return ResourceManager.GetString("CornersRules4x3_Corners4x3",resourceCulture);
            }
        }

        internal static string Corners4x3Files
        {
            get
            {
                return ResourceManager.GetString("CornersRules4x3_Corners4x3Files",resourceCulture);
            }
        }

        internal static string Corners4x4
        {
            get
            {
                return ResourceManager.GetString("CornersRules4x4_Corners4x4",resourceCulture);
            }
        }

        internal static string Corners4x4Files
        {
            get
            {
                return ResourceManager.GetString("CornersRules4x4_Corners4x4Files",resourceCulture);
            }
        }
    }
}
