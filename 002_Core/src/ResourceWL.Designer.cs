namespace Core {
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ResourceWL {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ResourceWL() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.Equals(null, resourceMan)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Core.ResourceWL", typeof(ResourceWL).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string Quamefen {
            get {
                return ResourceManager.GetString("Quamefen", resourceCulture);
            }
        }
        
        public static string Important {
            get {
                return ResourceManager.GetString("Important", resourceCulture);
            }
        }
        
        public static string NotQRCodeQuamefen {
            get {
                return ResourceManager.GetString("NotQRCodeQuamefen", resourceCulture);
            }
        }
        
        public static string WhatIsQuamefenID {
            get {
                return ResourceManager.GetString("WhatIsQuamefenID", resourceCulture);
            }
        }
        
        public static string WelcomeQuamefenID {
            get {
                return ResourceManager.GetString("WelcomeQuamefenID", resourceCulture);
            }
        }
        
        public static string HowToObtainCodes {
            get {
                return ResourceManager.GetString("HowToObtainCodes", resourceCulture);
            }
        }
        
        public static string HowToUse {
            get {
                return ResourceManager.GetString("HowToUse", resourceCulture);
            }
        }
        
        public static string InstructionsForUse {
            get {
                return ResourceManager.GetString("InstructionsForUse", resourceCulture);
            }
        }
        
        public static string AuthenticatorID {
            get {
                return ResourceManager.GetString("AuthenticatorID", resourceCulture);
            }
        }
        
        public static string NeedHelper {
            get {
                return ResourceManager.GetString("NeedHelper", resourceCulture);
            }
        }
        
        public static string ScanQRCode {
            get {
                return ResourceManager.GetString("ScanQRCode", resourceCulture);
            }
        }
        
        public static string PointQRCode {
            get {
                return ResourceManager.GetString("PointQRCode", resourceCulture);
            }
        }
        
        public static string WishToAuthenticate {
            get {
                return ResourceManager.GetString("WishToAuthenticate", resourceCulture);
            }
        }
        
        public static string QuamefenHomologated {
            get {
                return ResourceManager.GetString("QuamefenHomologated", resourceCulture);
            }
        }
        
        public static string AfterReading {
            get {
                return ResourceManager.GetString("AfterReading", resourceCulture);
            }
        }
        
        public static string QuamefenIDGenerateCodes {
            get {
                return ResourceManager.GetString("QuamefenIDGenerateCodes", resourceCulture);
            }
        }
        
        public static string ToLearnWithSystems {
            get {
                return ResourceManager.GetString("ToLearnWithSystems", resourceCulture);
            }
        }
        
        public static string QuamefenIDReadsCodes {
            get {
                return ResourceManager.GetString("QuamefenIDReadsCodes", resourceCulture);
            }
        }
        
        public static string ImportantText {
            get {
                return ResourceManager.GetString("ImportantText", resourceCulture);
            }
        }
        
        public static string InstructionOne {
            get {
                return ResourceManager.GetString("InstructionOne", resourceCulture);
            }
        }
        
        public static string InstructionTwo {
            get {
                return ResourceManager.GetString("InstructionTwo", resourceCulture);
            }
        }
        
        public static string IGotIt {
            get {
                return ResourceManager.GetString("IGotIt", resourceCulture);
            }
        }
        
        public static string DontShowAgain {
            get {
                return ResourceManager.GetString("DontShowAgain", resourceCulture);
            }
        }
        
        public static string Instructions {
            get {
                return ResourceManager.GetString("Instructions", resourceCulture);
            }
        }
        
        public static string ViewInstructions {
            get {
                return ResourceManager.GetString("ViewInstructions", resourceCulture);
            }
        }
        
        public static string ToLearnMore {
            get {
                return ResourceManager.GetString("ToLearnMore", resourceCulture);
            }
        }
        
        public static string ExternalLoginSuccessOk {
            get {
                return ResourceManager.GetString("ExternalLoginSuccessOk", resourceCulture);
            }
        }
        
        public static string ExternalLoginSuccessDesc {
            get {
                return ResourceManager.GetString("ExternalLoginSuccessDesc", resourceCulture);
            }
        }
        
        public static string TapHere {
            get {
                return ResourceManager.GetString("TapHere", resourceCulture);
            }
        }
        
        public static string ToProceedAuthentication {
            get {
                return ResourceManager.GetString("ToProceedAuthentication", resourceCulture);
            }
        }
        
        public static string Authenticate {
            get {
                return ResourceManager.GetString("Authenticate", resourceCulture);
            }
        }
        
        public static string ContactEmail {
            get {
                return ResourceManager.GetString("ContactEmail", resourceCulture);
            }
        }
        
        public static string ContactPhone {
            get {
                return ResourceManager.GetString("ContactPhone", resourceCulture);
            }
        }
        
        public static string ContactWebSite {
            get {
                return ResourceManager.GetString("ContactWebSite", resourceCulture);
            }
        }
        
        public static string ContactCustomerService {
            get {
                return ResourceManager.GetString("ContactCustomerService", resourceCulture);
            }
        }
    }
}
