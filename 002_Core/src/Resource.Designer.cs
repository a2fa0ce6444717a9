namespace Core {
    /// <summary>
    ///   Uma classe de recurso fortemente tipada, para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Essa classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen
    // novamente com a opção /str, ou recrie o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Core.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   pesquisas de recursos que usam essa classe de recurso fortemente tipada.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string CreateAccessPin {
            get {
                return ResourceManager.GetString("CreateAccessPin", resourceCulture);
            }
        }
        
        public static string PinCreatedSuccess {
            get {
                return ResourceManager.GetString("PinCreatedSuccess", resourceCulture);
            }
        }
        
        public static string ForgotPin {
            get {
                return ResourceManager.GetString("ForgotPin", resourceCulture);
            }
        }
        
        public static string ConfirmPin {
            get {
                return ResourceManager.GetString("ConfirmPin", resourceCulture);
            }
        }
        
        public static string EnterPin {
            get {
                return ResourceManager.GetString("EnterPin", resourceCulture);
            }
        }
        
        public static string DiferentPin {
            get {
                return ResourceManager.GetString("DiferentPin", resourceCulture);
            }
        }
        
        public static string InvalidPin {
            get {
                return ResourceManager.GetString("InvalidPin", resourceCulture);
            }
        }
        
        public static string OnboardingWelcome {
            get {
                return ResourceManager.GetString("OnboardingWelcome", resourceCulture);
            }
        }
        
        public static string OnboardingDescription {
            get {
                return ResourceManager.GetString("OnboardingDescription", resourceCulture);
            }
        }
        
        public static string OnboardingCall {
            get {
                return ResourceManager.GetString("OnboardingCall", resourceCulture);
            }
        }
        
        public static string OnboardingEmail {
            get {
                return ResourceManager.GetString("OnboardingEmail", resourceCulture);
            }
        }
        
        public static string OnboardingChat {
            get {
                return ResourceManager.GetString("OnboardingChat", resourceCulture);
            }
        }
        
        public static string OnboardingFile {
            get {
                return ResourceManager.GetString("OnboardingFile", resourceCulture);
            }
        }
        
        public static string Email {
            get {
                return ResourceManager.GetString("Email", resourceCulture);
            }
        }
        
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        public static string Telephone {
            get {
                return ResourceManager.GetString("Telephone", resourceCulture);
            }
        }
        
        public static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }
        
        public static string Start {
            get {
                return ResourceManager.GetString("Start", resourceCulture);
            }
        }
        
        public static string NeedHelp {
            get {
                return ResourceManager.GetString("NeedHelp", resourceCulture);
            }
        }
        
        public static string EmailInvalid {
            get {
                return ResourceManager.GetString("EmailInvalid", resourceCulture);
            }
        }
        
        public static string EmailPasswordEmpty {
            get {
                return ResourceManager.GetString("EmailPasswordEmpty", resourceCulture);
            }
        }
        
        public static string ManageContacts {
            get {
                return ResourceManager.GetString("ManageContacts", resourceCulture);
            }
        }
        
        public static string Invites {
            get {
                return ResourceManager.GetString("Invites", resourceCulture);
            }
        }
        
        public static string MyAccount {
            get {
                return ResourceManager.GetString("MyAccount", resourceCulture);
            }
        }
        
        public static string Company {
            get {
                return ResourceManager.GetString("Company", resourceCulture);
            }
        }
        
        public static string Config {
            get {
                return ResourceManager.GetString("Config", resourceCulture);
            }
        }
        
        public static string Help {
            get {
                return ResourceManager.GetString("Help", resourceCulture);
            }
        }
        
        public static string Exit {
            get {
                return ResourceManager.GetString("Exit", resourceCulture);
            }
        }
        
        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
        
        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        public static string RegisterFingerprint {
            get {
                return ResourceManager.GetString("RegisterFingerprint", resourceCulture);
            }
        }
        
        public static string TouchSensor {
            get {
                return ResourceManager.GetString("TouchSensor", resourceCulture);
            }
        }
        
        public static string NeedsEmailConfirmation {
            get {
                return ResourceManager.GetString("NeedsEmailConfirmation", resourceCulture);
            }
        }
        
        public static string LicenceExpired {
            get {
                return ResourceManager.GetString("LicenceExpired", resourceCulture);
            }
        }
        
        public static string UserBlocked {
            get {
                return ResourceManager.GetString("UserBlocked", resourceCulture);
            }
        }
        
        public static string NeedsConfirmUserChange {
            get {
                return ResourceManager.GetString("NeedsConfirmUserChange", resourceCulture);
            }
        }
        
        public static string NoInternt {
            get {
                return ResourceManager.GetString("NoInternt", resourceCulture);
            }
        }
        
        public static string ErrorDeviceRegister {
            get {
                return ResourceManager.GetString("ErrorDeviceRegister", resourceCulture);
            }
        }
        
        public static string ErrorClientUser {
            get {
                return ResourceManager.GetString("ErrorClientUser", resourceCulture);
            }
        }
        
        public static string ErrorAvatarUser {
            get {
                return ResourceManager.GetString("ErrorAvatarUser", resourceCulture);
            }
        }
        
        public static string PleaseContactUs {
            get {
                return ResourceManager.GetString("PleaseContactUs", resourceCulture);
            }
        }
        
        public static string UsedOf {
            get {
                return ResourceManager.GetString("UsedOf", resourceCulture);
            }
        }
        
        public static string Settings {
            get {
                return ResourceManager.GetString("Settings", resourceCulture);
            }
        }
        
        public static string EmailNotifications {
            get {
                return ResourceManager.GetString("EmailNotifications", resourceCulture);
            }
        }
        
        public static string Notifications {
            get {
                return ResourceManager.GetString("Notifications", resourceCulture);
            }
        }
        
        public static string Back {
            get {
                return ResourceManager.GetString("Back", resourceCulture);
            }
        }
        
        public static string LogoutQuestion {
            get {
                return ResourceManager.GetString("LogoutQuestion", resourceCulture);
            }
        }
        
        public static string LogoutQuestionChatHistory {
            get {
                return ResourceManager.GetString("LogoutQuestionChatHistory", resourceCulture);
            }
        }
        
        public static string PickPhoto {
            get {
                return ResourceManager.GetString("PickPhoto", resourceCulture);
            }
        }
        
        public static string TakePhoto {
            get {
                return ResourceManager.GetString("TakePhoto", resourceCulture);
            }
        }
        
        public static string DeletePhoto {
            get {
                return ResourceManager.GetString("DeletePhoto", resourceCulture);
            }
        }
        
        public static string ChangePhoto {
            get {
                return ResourceManager.GetString("ChangePhoto", resourceCulture);
            }
        }
        
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        public static string NoCameraDetected {
            get {
                return ResourceManager.GetString("NoCameraDetected", resourceCulture);
            }
        }
        
        public static string UnsupportedPhotoGallery {
            get {
                return ResourceManager.GetString("UnsupportedPhotoGallery", resourceCulture);
            }
        }
        
        public static string NoRecords {
            get {
                return ResourceManager.GetString("NoRecords", resourceCulture);
            }
        }
        
        public static string UserPasswordInvalid {
            get {
                return ResourceManager.GetString("UserPasswordInvalid", resourceCulture);
            }
        }
        
        public static string PinBlocked {
            get {
                return ResourceManager.GetString("PinBlocked", resourceCulture);
            }
        }
        
        public static string AddNewContact {
            get {
                return ResourceManager.GetString("AddNewContact", resourceCulture);
            }
        }
        
        public static string Ok {
            get {
                return ResourceManager.GetString("Ok", resourceCulture);
            }
        }
        
        public static string SendEmailAgain {
            get {
                return ResourceManager.GetString("SendEmailAgain", resourceCulture);
            }
        }
        
        public static string CantSendEmail {
            get {
                return ResourceManager.GetString("CantSendEmail", resourceCulture);
            }
        }
        
        public static string CallListEmpty {
            get {
                return ResourceManager.GetString("CallListEmpty", resourceCulture);
            }
        }
        
        public static string MessageListEmpty {
            get {
                return ResourceManager.GetString("MessageListEmpty", resourceCulture);
            }
        }
        
        public static string ChatListEmpty {
            get {
                return ResourceManager.GetString("ChatListEmpty", resourceCulture);
            }
        }
        
        public static string FolderListEmpty {
            get {
                return ResourceManager.GetString("FolderListEmpty", resourceCulture);
            }
        }
        
        public static string StartVoiceCall {
            get {
                return ResourceManager.GetString("StartVoiceCall", resourceCulture);
            }
        }
        
        public static string StartVideoCall {
            get {
                return ResourceManager.GetString("StartVideoCall", resourceCulture);
            }
        }
        
        public static string SendMessage {
            get {
                return ResourceManager.GetString("SendMessage", resourceCulture);
            }
        }
        
        public static string StartChat {
            get {
                return ResourceManager.GetString("StartChat", resourceCulture);
            }
        }
        
        public static string ShareContact {
            get {
                return ResourceManager.GetString("ShareContact", resourceCulture);
            }
        }
        
        public static string DeleteContact {
            get {
                return ResourceManager.GetString("DeleteContact", resourceCulture);
            }
        }
        
        public static string Contacts {
            get {
                return ResourceManager.GetString("Contacts", resourceCulture);
            }
        }
        
        public static string Others {
            get {
                return ResourceManager.GetString("Others", resourceCulture);
            }
        }
        
        public static string Invite {
            get {
                return ResourceManager.GetString("Invite", resourceCulture);
            }
        }
        
        public static string RequestPermission {
            get {
                return ResourceManager.GetString("RequestPermission", resourceCulture);
            }
        }
        
        public static string PermissionContact {
            get {
                return ResourceManager.GetString("PermissionContact", resourceCulture);
            }
        }
        
        public static string NotAccessCamera {
            get {
                return ResourceManager.GetString("NotAccessCamera", resourceCulture);
            }
        }
        
        public static string NotPerformedOnServer {
            get {
                return ResourceManager.GetString("NotPerformedOnServer", resourceCulture);
            }
        }
        
        public static string ErrorTakingPhoto {
            get {
                return ResourceManager.GetString("ErrorTakingPhoto", resourceCulture);
            }
        }
        
        public static string ErrorSelectingImage {
            get {
                return ResourceManager.GetString("ErrorSelectingImage", resourceCulture);
            }
        }
        
        public static string ErrorSavingImage {
            get {
                return ResourceManager.GetString("ErrorSavingImage", resourceCulture);
            }
        }
        
        public static string ErrorSavingDataUser {
            get {
                return ResourceManager.GetString("ErrorSavingDataUser", resourceCulture);
            }
        }
        
        public static string ErrorDeleteImage {
            get {
                return ResourceManager.GetString("ErrorDeleteImage", resourceCulture);
            }
        }
        
        public static string Calls {
            get {
                return ResourceManager.GetString("Calls", resourceCulture);
            }
        }
        
        public static string Messages {
            get {
                return ResourceManager.GetString("Messages", resourceCulture);
            }
        }
        
        public static string Chats {
            get {
                return ResourceManager.GetString("Chats", resourceCulture);
            }
        }
        
        public static string Files {
            get {
                return ResourceManager.GetString("Files", resourceCulture);
            }
        }
        
        public static string Auth {
            get {
                return ResourceManager.GetString("Auth", resourceCulture);
            }
        }
        
        public static string NewChat {
            get {
                return ResourceManager.GetString("NewChat", resourceCulture);
            }
        }
        
        public static string Notification_ChatMessage {
            get {
                return ResourceManager.GetString("Notification_ChatMessage", resourceCulture);
            }
        }
        
        public static string CreateNewGroup {
            get {
                return ResourceManager.GetString("CreateNewGroup", resourceCulture);
            }
        }
        
        public static string Waiting {
            get {
                return ResourceManager.GetString("Waiting", resourceCulture);
            }
        }
        
        public static string InviteSuccess {
            get {
                return ResourceManager.GetString("InviteSuccess", resourceCulture);
            }
        }
        
        public static string EmailNotRegistered {
            get {
                return ResourceManager.GetString("EmailNotRegistered", resourceCulture);
            }
        }
        
        public static string InvitationNotAllowed {
            get {
                return ResourceManager.GetString("InvitationNotAllowed", resourceCulture);
            }
        }
        
        public static string InviteAlreadyInList {
            get {
                return ResourceManager.GetString("InviteAlreadyInList", resourceCulture);
            }
        }
        
        public static string InvitePending {
            get {
                return ResourceManager.GetString("InvitePending", resourceCulture);
            }
        }
        
        public static string AwaitingApprovalInvite {
            get {
                return ResourceManager.GetString("AwaitingApprovalInvite", resourceCulture);
            }
        }
        
        public static string GenericError {
            get {
                return ResourceManager.GetString("GenericError", resourceCulture);
            }
        }
        
        public static string InviteNewContact {
            get {
                return ResourceManager.GetString("InviteNewContact", resourceCulture);
            }
        }
        
        public static string ExternalLoginSuccess {
            get {
                return ResourceManager.GetString("ExternalLoginSuccess", resourceCulture);
            }
        }
        
        public static string ExternalLoginError {
            get {
                return ResourceManager.GetString("ExternalLoginError", resourceCulture);
            }
        }
        
        public static string AuthorizeDevice {
            get {
                return ResourceManager.GetString("AuthorizeDevice", resourceCulture);
            }
        }
        
        public static string SendConfirmEmail {
            get {
                return ResourceManager.GetString("SendConfirmEmail", resourceCulture);
            }
        }
        
        public static string Home {
            get {
                return ResourceManager.GetString("Home", resourceCulture);
            }
        }
        
        public static string SMSBody {
            get {
                return ResourceManager.GetString("SMSBody", resourceCulture);
            }
        }
        
        public static string SMSSubject {
            get {
                return ResourceManager.GetString("SMSSubject", resourceCulture);
            }
        }
        
        public static string SettingPinTitle {
            get {
                return ResourceManager.GetString("SettingPinTitle", resourceCulture);
            }
        }
        
        public static string SettingPinDescription {
            get {
                return ResourceManager.GetString("SettingPinDescription", resourceCulture);
            }
        }
        
        public static string SettingPinNotAvaliable {
            get {
                return ResourceManager.GetString("SettingPinNotAvaliable", resourceCulture);
            }
        }
        
        public static string EmailAlreadyUse {
            get {
                return ResourceManager.GetString("EmailAlreadyUse", resourceCulture);
            }
        }
        
        public static string AddPeople {
            get {
                return ResourceManager.GetString("AddPeople", resourceCulture);
            }
        }
        
        public static string NewGroup {
            get {
                return ResourceManager.GetString("NewGroup", resourceCulture);
            }
        }
        
        public static string Participants {
            get {
                return ResourceManager.GetString("Participants", resourceCulture);
            }
        }
        
        public static string SetInfoGroup {
            get {
                return ResourceManager.GetString("SetInfoGroup", resourceCulture);
            }
        }
        
        public static string NameGroup {
            get {
                return ResourceManager.GetString("NameGroup", resourceCulture);
            }
        }
        
        public static string ManagedGroup {
            get {
                return ResourceManager.GetString("ManagedGroup", resourceCulture);
            }
        }
        
        public static string ManagedGroupDesc {
            get {
                return ResourceManager.GetString("ManagedGroupDesc", resourceCulture);
            }
        }
        
        public static string TypeAMessage {
            get {
                return ResourceManager.GetString("TypeAMessage", resourceCulture);
            }
        }
        
        public static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }
        
        public static string DeleteForMe {
            get {
                return ResourceManager.GetString("DeleteForMe", resourceCulture);
            }
        }
        
        public static string DeleteForAll {
            get {
                return ResourceManager.GetString("DeleteForAll", resourceCulture);
            }
        }
        
        public static string Forward {
            get {
                return ResourceManager.GetString("Forward", resourceCulture);
            }
        }
        
        public static string Answer {
            get {
                return ResourceManager.GetString("Answer", resourceCulture);
            }
        }
        
        public static string SendImage {
            get {
                return ResourceManager.GetString("SendImage", resourceCulture);
            }
        }
        
        public static string ReceivedImage {
            get {
                return ResourceManager.GetString("ReceivedImage", resourceCulture);
            }
        }
        
        public static string SendFile {
            get {
                return ResourceManager.GetString("SendFile", resourceCulture);
            }
        }
        
        public static string ReceivedFile {
            get {
                return ResourceManager.GetString("ReceivedFile", resourceCulture);
            }
        }
        
        public static string DeletedChat {
            get {
                return ResourceManager.GetString("DeletedChat", resourceCulture);
            }
        }
        
        public static string SelectMultiple {
            get {
                return ResourceManager.GetString("SelectMultiple", resourceCulture);
            }
        }
        
        public static string SelectSingle {
            get {
                return ResourceManager.GetString("SelectSingle", resourceCulture);
            }
        }
        
        public static string Copy {
            get {
                return ResourceManager.GetString("Copy", resourceCulture);
            }
        }
        
        public static string UnsupportedFile {
            get {
                return ResourceManager.GetString("UnsupportedFile", resourceCulture);
            }
        }
        
        public static string SeeContact {
            get {
                return ResourceManager.GetString("SeeContact", resourceCulture);
            }
        }
        
        public static string DeleteConversation {
            get {
                return ResourceManager.GetString("DeleteConversation", resourceCulture);
            }
        }
        
        public static string NewConference {
            get {
                return ResourceManager.GetString("NewConference", resourceCulture);
            }
        }
        
        public static string NewGroupConference {
            get {
                return ResourceManager.GetString("NewGroupConference", resourceCulture);
            }
        }
        
        public static string ReceivingConferenceFrom {
            get {
                return ResourceManager.GetString("ReceivingConferenceFrom", resourceCulture);
            }
        }
        
        public static string Calling {
            get {
                return ResourceManager.GetString("Calling", resourceCulture);
            }
        }
        
        public static string Connecting {
            get {
                return ResourceManager.GetString("Connecting", resourceCulture);
            }
        }
        
        public static string Reconnecting {
            get {
                return ResourceManager.GetString("Reconnecting", resourceCulture);
            }
        }
        
        public static string Disconnecting {
            get {
                return ResourceManager.GetString("Disconnecting", resourceCulture);
            }
        }
        
        public static string ConferenceEnded {
            get {
                return ResourceManager.GetString("ConferenceEnded", resourceCulture);
            }
        }
        
        public static string NotImplementedYet {
            get {
                return ResourceManager.GetString("NotImplementedYet", resourceCulture);
            }
        }
        
        public static string DeleteGroup {
            get {
                return ResourceManager.GetString("DeleteGroup", resourceCulture);
            }
        }
        
        public static string LeaveGroup {
            get {
                return ResourceManager.GetString("LeaveGroup", resourceCulture);
            }
        }
        
        public static string EditGroup {
            get {
                return ResourceManager.GetString("EditGroup", resourceCulture);
            }
        }
        
        public static string YouCreatedTheGroup {
            get {
                return ResourceManager.GetString("YouCreatedTheGroup", resourceCulture);
            }
        }
        
        public static string InvitedToGroup {
            get {
                return ResourceManager.GetString("InvitedToGroup", resourceCulture);
            }
        }
        
        public static string CreateGroup {
            get {
                return ResourceManager.GetString("CreateGroup", resourceCulture);
            }
        }
        
        public static string YouRenamedTheGroup {
            get {
                return ResourceManager.GetString("YouRenamedTheGroup", resourceCulture);
            }
        }
        
        public static string RenamedTheGroup {
            get {
                return ResourceManager.GetString("RenamedTheGroup", resourceCulture);
            }
        }
        
        public static string YouAddedToTheGroup {
            get {
                return ResourceManager.GetString("YouAddedToTheGroup", resourceCulture);
            }
        }
        
        public static string SomeoneAddedSomeone {
            get {
                return ResourceManager.GetString("SomeoneAddedSomeone", resourceCulture);
            }
        }
        
        public static string InformationGroup {
            get {
                return ResourceManager.GetString("InformationGroup", resourceCulture);
            }
        }
        
        public static string MemberLimitReached {
            get {
                return ResourceManager.GetString("MemberLimitReached", resourceCulture);
            }
        }
        
        public static string Share {
            get {
                return ResourceManager.GetString("Share", resourceCulture);
            }
        }
        
        public static string Record {
            get {
                return ResourceManager.GetString("Record", resourceCulture);
            }
        }
        
        public static string MissedAudioCall {
            get {
                return ResourceManager.GetString("MissedAudioCall", resourceCulture);
            }
        }
        
        public static string MissedVideoCall {
            get {
                return ResourceManager.GetString("MissedVideoCall", resourceCulture);
            }
        }
        
        public static string Busy {
            get {
                return ResourceManager.GetString("Busy", resourceCulture);
            }
        }
        
        public static string ExistingActiveConference {
            get {
                return ResourceManager.GetString("ExistingActiveConference", resourceCulture);
            }
        }
        
        public static string RequiredMicrophonePermission {
            get {
                return ResourceManager.GetString("RequiredMicrophonePermission", resourceCulture);
            }
        }
        
        public static string RequiredCameraPermission {
            get {
                return ResourceManager.GetString("RequiredCameraPermission", resourceCulture);
            }
        }
        
        public static string RemovedFromGroup {
            get {
                return ResourceManager.GetString("RemovedFromGroup", resourceCulture);
            }
        }
        
        public static string YouRemovedFromGroup {
            get {
                return ResourceManager.GetString("YouRemovedFromGroup", resourceCulture);
            }
        }
        
        public static string YouHaveRemovedFromGroup {
            get {
                return ResourceManager.GetString("YouHaveRemovedFromGroup", resourceCulture);
            }
        }
        
        public static string YouLeftGroup {
            get {
                return ResourceManager.GetString("YouLeftGroup", resourceCulture);
            }
        }
        
        public static string LeaveTheGroup {
            get {
                return ResourceManager.GetString("LeaveTheGroup", resourceCulture);
            }
        }
        
        public static string SomethingWentWrong {
            get {
                return ResourceManager.GetString("SomethingWentWrong", resourceCulture);
            }
        }
        
        public static string NeedChooseNewAdmin {
            get {
                return ResourceManager.GetString("NeedChooseNewAdmin", resourceCulture);
            }
        }
        
        public static string NewAdmin {
            get {
                return ResourceManager.GetString("NewAdmin", resourceCulture);
            }
        }
        
        public static string IsANewAdmin {
            get {
                return ResourceManager.GetString("IsANewAdmin", resourceCulture);
            }
        }
        
        public static string AreNewAdmin {
            get {
                return ResourceManager.GetString("AreNewAdmin", resourceCulture);
            }
        }
        
        public static string And {
            get {
                return ResourceManager.GetString("And", resourceCulture);
            }
        }
        
        public static string CloseGroup {
            get {
                return ResourceManager.GetString("CloseGroup", resourceCulture);
            }
        }
        
        public static string GroupClosedBy {
            get {
                return ResourceManager.GetString("GroupClosedBy", resourceCulture);
            }
        }
        
        public static string YouClosedThisGroup {
            get {
                return ResourceManager.GetString("YouClosedThisGroup", resourceCulture);
            }
        }
        
        public static string Today {
            get {
                return ResourceManager.GetString("Today", resourceCulture);
            }
        }
        
        public static string Yesterday {
            get {
                return ResourceManager.GetString("Yesterday", resourceCulture);
            }
        }
        
        public static string ConferenceParticipants {
            get {
                return ResourceManager.GetString("ConferenceParticipants", resourceCulture);
            }
        }
        
        public static string Add {
            get {
                return ResourceManager.GetString("Add", resourceCulture);
            }
        }
        
        public static string OnlyCallerCanAddParticpants {
            get {
                return ResourceManager.GetString("OnlyCallerCanAddParticpants", resourceCulture);
            }
        }
        
        public static string Invited {
            get {
                return ResourceManager.GetString("Invited", resourceCulture);
            }
        }
        
        public static string Joined {
            get {
                return ResourceManager.GetString("Joined", resourceCulture);
            }
        }
        
        public static string Left {
            get {
                return ResourceManager.GetString("Left", resourceCulture);
            }
        }
        
        public static string CallingWithVoice {
            get {
                return ResourceManager.GetString("CallingWithVoice", resourceCulture);
            }
        }
        
        public static string CallingWithVideo {
            get {
                return ResourceManager.GetString("CallingWithVideo", resourceCulture);
            }
        }
        
        public static string ReceivingVoiceConference {
            get {
                return ResourceManager.GetString("ReceivingVoiceConference", resourceCulture);
            }
        }
        
        public static string ReceivingVideoConference {
            get {
                return ResourceManager.GetString("ReceivingVideoConference", resourceCulture);
            }
        }
        
        public static string Decline {
            get {
                return ResourceManager.GetString("Decline", resourceCulture);
            }
        }
        
        public static string Accept {
            get {
                return ResourceManager.GetString("Accept", resourceCulture);
            }
        }
        
        public static string DoReallyDeleteContact {
            get {
                return ResourceManager.GetString("DoReallyDeleteContact", resourceCulture);
            }
        }
        
        public static string TypeCallInfo {
            get {
                return ResourceManager.GetString("TypeCallInfo", resourceCulture);
            }
        }
        
        public static string Missed {
            get {
                return ResourceManager.GetString("Missed", resourceCulture);
            }
        }
        
        public static string Incoming {
            get {
                return ResourceManager.GetString("Incoming", resourceCulture);
            }
        }
        
        public static string Outgoing {
            get {
                return ResourceManager.GetString("Outgoing", resourceCulture);
            }
        }
        
        public static string TimeCallInfo {
            get {
                return ResourceManager.GetString("TimeCallInfo", resourceCulture);
            }
        }
        
        public static string DurationCallInfo {
            get {
                return ResourceManager.GetString("DurationCallInfo", resourceCulture);
            }
        }
        
        public static string NotAvaliable {
            get {
                return ResourceManager.GetString("NotAvaliable", resourceCulture);
            }
        }
        
        public static string You {
            get {
                return ResourceManager.GetString("You", resourceCulture);
            }
        }
        
        public static string VoiceMessage {
            get {
                return ResourceManager.GetString("VoiceMessage", resourceCulture);
            }
        }
        
        public static string GroupCall {
            get {
                return ResourceManager.GetString("GroupCall", resourceCulture);
            }
        }
        
        public static string McuChange {
            get {
                return ResourceManager.GetString("McuChange", resourceCulture);
            }
        }
        
        public static string ParticipantLeft {
            get {
                return ResourceManager.GetString("ParticipantLeft", resourceCulture);
            }
        }
        
        public static string ParticipantJoined {
            get {
                return ResourceManager.GetString("ParticipantJoined", resourceCulture);
            }
        }
        
        public static string MessageNotFound {
            get {
                return ResourceManager.GetString("MessageNotFound", resourceCulture);
            }
        }
        
        public static string Photo {
            get {
                return ResourceManager.GetString("Photo", resourceCulture);
            }
        }
        
        public static string SendTo {
            get {
                return ResourceManager.GetString("SendTo", resourceCulture);
            }
        }
        
        public static string CannotExceedSize {
            get {
                return ResourceManager.GetString("CannotExceedSize", resourceCulture);
            }
        }
        
        public static string WereInvited {
            get {
                return ResourceManager.GetString("WereInvited", resourceCulture);
            }
        }
        
        public static string WasInvited {
            get {
                return ResourceManager.GetString("WasInvited", resourceCulture);
            }
        }
        
        public static string YouChangedGroupImage {
            get {
                return ResourceManager.GetString("YouChangedGroupImage", resourceCulture);
            }
        }
        
        public static string ChangedGroupImage {
            get {
                return ResourceManager.GetString("ChangedGroupImage", resourceCulture);
            }
        }
        
        public static string GroupConference {
            get {
                return ResourceManager.GetString("GroupConference", resourceCulture);
            }
        }
        
        public static string UserAlreadyHasRegisteredDevice {
            get {
                return ResourceManager.GetString("UserAlreadyHasRegisteredDevice", resourceCulture);
            }
        }
        
        public static string RemoveAnotherUserDevices {
            get {
                return ResourceManager.GetString("RemoveAnotherUserDevices", resourceCulture);
            }
        }
        
        public static string GroupAdmin {
            get {
                return ResourceManager.GetString("GroupAdmin", resourceCulture);
            }
        }
        
        public static string GroupNewAdminBy {
            get {
                return ResourceManager.GetString("GroupNewAdminBy", resourceCulture);
            }
        }
        
        public static string YouNewAdminThisGroup {
            get {
                return ResourceManager.GetString("YouNewAdminThisGroup", resourceCulture);
            }
        }
        
        public static string AddContact {
            get {
                return ResourceManager.GetString("AddContact", resourceCulture);
            }
        }
        
        public static string SharedContact {
            get {
                return ResourceManager.GetString("SharedContact", resourceCulture);
            }
        }
        
        public static string SelectContact {
            get {
                return ResourceManager.GetString("SelectContact", resourceCulture);
            }
        }
        
        public static string VideoConferneceChangeDeclined {
            get {
                return ResourceManager.GetString("VideoConferneceChangeDeclined", resourceCulture);
            }
        }
        
        public static string RequestChangeToVideoConfence {
            get {
                return ResourceManager.GetString("RequestChangeToVideoConfence", resourceCulture);
            }
        }
        
        public static string File {
            get {
                return ResourceManager.GetString("File", resourceCulture);
            }
        }
        
        public static string MessageCopyCountFormat {
            get {
                return ResourceManager.GetString("MessageCopyCountFormat", resourceCulture);
            }
        }
        
        public static string Received {
            get {
                return ResourceManager.GetString("Received", resourceCulture);
            }
        }
        
        public static string Sent {
            get {
                return ResourceManager.GetString("Sent", resourceCulture);
            }
        }
        
        public static string MessageSubmenuDeleteAll {
            get {
                return ResourceManager.GetString("MessageSubmenuDeleteAll", resourceCulture);
            }
        }
        
        public static string MessageSubmenuSent {
            get {
                return ResourceManager.GetString("MessageSubmenuSent", resourceCulture);
            }
        }
        
        public static string MessageSubmenuReceived {
            get {
                return ResourceManager.GetString("MessageSubmenuReceived", resourceCulture);
            }
        }
        
        public static string MessageSubmenuFavorite {
            get {
                return ResourceManager.GetString("MessageSubmenuFavorite", resourceCulture);
            }
        }
        
        public static string MessageTitleReceived {
            get {
                return ResourceManager.GetString("MessageTitleReceived", resourceCulture);
            }
        }
        
        public static string MessageTitleSent {
            get {
                return ResourceManager.GetString("MessageTitleSent", resourceCulture);
            }
        }
        
        public static string MessageTitleFavorite {
            get {
                return ResourceManager.GetString("MessageTitleFavorite", resourceCulture);
            }
        }
        
        public static string ContactReply {
            get {
                return ResourceManager.GetString("ContactReply", resourceCulture);
            }
        }
        
        public static string EstablishingSecureConnection {
            get {
                return ResourceManager.GetString("EstablishingSecureConnection", resourceCulture);
            }
        }
        
        public static string NegotiatingKeys {
            get {
                return ResourceManager.GetString("NegotiatingKeys", resourceCulture);
            }
        }
        
        public static string NewMessageFrom {
            get {
                return ResourceManager.GetString("NewMessageFrom", resourceCulture);
            }
        }
        
        public static string NewMessageFromOn {
            get {
                return ResourceManager.GetString("NewMessageFromOn", resourceCulture);
            }
        }
        
        public static string DestroyMessages {
            get {
                return ResourceManager.GetString("DestroyMessages", resourceCulture);
            }
        }
        
        public static string DestroyMessageDescription1 {
            get {
                return ResourceManager.GetString("DestroyMessageDescription1", resourceCulture);
            }
        }
        
        public static string DestroyMessageDescription2 {
            get {
                return ResourceManager.GetString("DestroyMessageDescription2", resourceCulture);
            }
        }
        
        public static string CancelUpperCase {
            get {
                return ResourceManager.GetString("CancelUpperCase", resourceCulture);
            }
        }
        
        public static string ConfirmUpperCase {
            get {
                return ResourceManager.GetString("ConfirmUpperCase", resourceCulture);
            }
        }
        
        public static string NoMessagesSelected {
            get {
                return ResourceManager.GetString("NoMessagesSelected", resourceCulture);
            }
        }
        
        public static string Groups {
            get {
                return ResourceManager.GetString("Groups", resourceCulture);
            }
        }
        
        public static string PendingSubmission {
            get {
                return ResourceManager.GetString("PendingSubmission", resourceCulture);
            }
        }
        
        public static string MessageExpireTitle {
            get {
                return ResourceManager.GetString("MessageExpireTitle", resourceCulture);
            }
        }
        
        public static string ProgrammingUpperCase {
            get {
                return ResourceManager.GetString("ProgrammingUpperCase", resourceCulture);
            }
        }
        
        public static string Date {
            get {
                return ResourceManager.GetString("Date", resourceCulture);
            }
        }
        
        public static string Time {
            get {
                return ResourceManager.GetString("Time", resourceCulture);
            }
        }
        
        public static string MessageExpireToast {
            get {
                return ResourceManager.GetString("MessageExpireToast", resourceCulture);
            }
        }
        
        public static string RemoveUpperCase {
            get {
                return ResourceManager.GetString("RemoveUpperCase", resourceCulture);
            }
        }
        
        public static string DateTimeFormat {
            get {
                return ResourceManager.GetString("DateTimeFormat", resourceCulture);
            }
        }
        
        public static string MessageTo {
            get {
                return ResourceManager.GetString("MessageTo", resourceCulture);
            }
        }
        
        public static string MessageCc {
            get {
                return ResourceManager.GetString("MessageCc", resourceCulture);
            }
        }
        
        public static string MessageBodyPlaceHolder {
            get {
                return ResourceManager.GetString("MessageBodyPlaceHolder", resourceCulture);
            }
        }
        
        public static string NewMessage {
            get {
                return ResourceManager.GetString("NewMessage", resourceCulture);
            }
        }
        
        public static string Subject {
            get {
                return ResourceManager.GetString("Subject", resourceCulture);
            }
        }
        
        public static string Important {
            get {
                return ResourceManager.GetString("Important", resourceCulture);
            }
        }
        
        public static string OutsideSecure {
            get {
                return ResourceManager.GetString("OutsideSecure", resourceCulture);
            }
        }
        
        public static string Attachments {
            get {
                return ResourceManager.GetString("Attachments", resourceCulture);
            }
        }
        
        public static string Selected {
            get {
                return ResourceManager.GetString("Selected", resourceCulture);
            }
        }
        
        public static string Message {
            get {
                return ResourceManager.GetString("Message", resourceCulture);
            }
        }
        
        public static string From {
            get {
                return ResourceManager.GetString("From", resourceCulture);
            }
        }
        
        public static string To {
            get {
                return ResourceManager.GetString("To", resourceCulture);
            }
        }
        
        public static string CC {
            get {
                return ResourceManager.GetString("CC", resourceCulture);
            }
        }
        
        public static string AnswerAll {
            get {
                return ResourceManager.GetString("AnswerAll", resourceCulture);
            }
        }
        
        public static string MessageFavoriteRemove {
            get {
                return ResourceManager.GetString("MessageFavoriteRemove", resourceCulture);
            }
        }
        
        public static string FavoriteAction {
            get {
                return ResourceManager.GetString("FavoriteAction", resourceCulture);
            }
        }
        
        public static string DestroyMessageAction {
            get {
                return ResourceManager.GetString("DestroyMessageAction", resourceCulture);
            }
        }
        
        public static string AddToFavorites {
            get {
                return ResourceManager.GetString("AddToFavorites", resourceCulture);
            }
        }
        
        public static string RemoveFromFavorites {
            get {
                return ResourceManager.GetString("RemoveFromFavorites", resourceCulture);
            }
        }
        
        public static string MessageDestroyed {
            get {
                return ResourceManager.GetString("MessageDestroyed", resourceCulture);
            }
        }
        
        public static string MessageToEmpty {
            get {
                return ResourceManager.GetString("MessageToEmpty", resourceCulture);
            }
        }
        
        public static string PrefixAnswer {
            get {
                return ResourceManager.GetString("PrefixAnswer", resourceCulture);
            }
        }
        
        public static string PrefixForward {
            get {
                return ResourceManager.GetString("PrefixForward", resourceCulture);
            }
        }
        
        public static string ExpiredIn {
            get {
                return ResourceManager.GetString("ExpiredIn", resourceCulture);
            }
        }
        
        public static string ExpiresIn {
            get {
                return ResourceManager.GetString("ExpiresIn", resourceCulture);
            }
        }
        
        public static string MessageSentToast {
            get {
                return ResourceManager.GetString("MessageSentToast", resourceCulture);
            }
        }
        
        public static string MessageExpiredAlertTitle {
            get {
                return ResourceManager.GetString("MessageExpiredAlertTitle", resourceCulture);
            }
        }
        
        public static string MessageExpiredAlertText {
            get {
                return ResourceManager.GetString("MessageExpiredAlertText", resourceCulture);
            }
        }
        
        public static string DraftEditedIn {
            get {
                return ResourceManager.GetString("DraftEditedIn", resourceCulture);
            }
        }
        
        public static string MessageSubmenuDraft {
            get {
                return ResourceManager.GetString("MessageSubmenuDraft", resourceCulture);
            }
        }
        
        public static string MessageTitleDraft {
            get {
                return ResourceManager.GetString("MessageTitleDraft", resourceCulture);
            }
        }
        
        public static string UnreadMessageAction {
            get {
                return ResourceManager.GetString("UnreadMessageAction", resourceCulture);
            }
        }
        
        public static string ParticularFileName {
            get {
                return ResourceManager.GetString("ParticularFileName", resourceCulture);
            }
        }
        
        public static string SharedFileName {
            get {
                return ResourceManager.GetString("SharedFileName", resourceCulture);
            }
        }
        
        public static string ChangedLastTime {
            get {
                return ResourceManager.GetString("ChangedLastTime", resourceCulture);
            }
        }
        
        public static string FileNotExistsInDevice {
            get {
                return ResourceManager.GetString("FileNotExistsInDevice", resourceCulture);
            }
        }
        
        public static string DeleteFolder {
            get {
                return ResourceManager.GetString("DeleteFolder", resourceCulture);
            }
        }
        
        public static string Rename {
            get {
                return ResourceManager.GetString("Rename", resourceCulture);
            }
        }
        
        public static string DeleteFolderAlert1 {
            get {
                return ResourceManager.GetString("DeleteFolderAlert1", resourceCulture);
            }
        }
        
        public static string DeleteFolderAlert2 {
            get {
                return ResourceManager.GetString("DeleteFolderAlert2", resourceCulture);
            }
        }
        
        public static string Shared {
            get {
                return ResourceManager.GetString("Shared", resourceCulture);
            }
        }
        
        public static string RemoveMessage {
            get {
                return ResourceManager.GetString("RemoveMessage", resourceCulture);
            }
        }
        
        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        public static string NewFolderTitle {
            get {
                return ResourceManager.GetString("NewFolderTitle", resourceCulture);
            }
        }
        
        public static string NewFolderPlaceHolder {
            get {
                return ResourceManager.GetString("NewFolderPlaceHolder", resourceCulture);
            }
        }
        
        public static string Create {
            get {
                return ResourceManager.GetString("Create", resourceCulture);
            }
        }
        
        public static string NewFolderEmptyToast {
            get {
                return ResourceManager.GetString("NewFolderEmptyToast", resourceCulture);
            }
        }
        
        public static string FileListEmpty {
            get {
                return ResourceManager.GetString("FileListEmpty", resourceCulture);
            }
        }
        
        public static string SaveUpperCase {
            get {
                return ResourceManager.GetString("SaveUpperCase", resourceCulture);
            }
        }
        
        public static string Move {
            get {
                return ResourceManager.GetString("Move", resourceCulture);
            }
        }
        
        public static string DeleteFile {
            get {
                return ResourceManager.GetString("DeleteFile", resourceCulture);
            }
        }
        
        public static string DeleteFileAlert1 {
            get {
                return ResourceManager.GetString("DeleteFileAlert1", resourceCulture);
            }
        }
        
        public static string DeleteFileAlert2 {
            get {
                return ResourceManager.GetString("DeleteFileAlert2", resourceCulture);
            }
        }
        
        public static string ReturnUpperCase {
            get {
                return ResourceManager.GetString("ReturnUpperCase", resourceCulture);
            }
        }
        
        public static string ContinueUpperCase {
            get {
                return ResourceManager.GetString("ContinueUpperCase", resourceCulture);
            }
        }
        
        public static string Alert {
            get {
                return ResourceManager.GetString("Alert", resourceCulture);
            }
        }
        
        public static string OpenFileOtherApp {
            get {
                return ResourceManager.GetString("OpenFileOtherApp", resourceCulture);
            }
        }
        
        public static string ShareFile {
            get {
                return ResourceManager.GetString("ShareFile", resourceCulture);
            }
        }
        
        public static string ConfirmSendingFile {
            get {
                return ResourceManager.GetString("ConfirmSendingFile", resourceCulture);
            }
        }
        
        public static string FileUploadedSuccessfully {
            get {
                return ResourceManager.GetString("FileUploadedSuccessfully", resourceCulture);
            }
        }
        
        public static string MoveTo {
            get {
                return ResourceManager.GetString("MoveTo", resourceCulture);
            }
        }
        
        public static string CreateNewFolder {
            get {
                return ResourceManager.GetString("CreateNewFolder", resourceCulture);
            }
        }
        
        public static string MoveFileConfirm1 {
            get {
                return ResourceManager.GetString("MoveFileConfirm1", resourceCulture);
            }
        }
        
        public static string MoveFileConfirm2 {
            get {
                return ResourceManager.GetString("MoveFileConfirm2", resourceCulture);
            }
        }
        
        public static string MoveFileConfirm3 {
            get {
                return ResourceManager.GetString("MoveFileConfirm3", resourceCulture);
            }
        }
        
        public static string MoveUpperCase {
            get {
                return ResourceManager.GetString("MoveUpperCase", resourceCulture);
            }
        }
        
        public static string NewMessages {
            get {
                return ResourceManager.GetString("NewMessages", resourceCulture);
            }
        }
        
        public static string Owner {
            get {
                return ResourceManager.GetString("Owner", resourceCulture);
            }
        }
        
        public static string SuccessfullyShared {
            get {
                return ResourceManager.GetString("SuccessfullyShared", resourceCulture);
            }
        }
        
        public static string ReadStatus {
            get {
                return ResourceManager.GetString("ReadStatus", resourceCulture);
            }
        }
        
        public static string Send {
            get {
                return ResourceManager.GetString("Send", resourceCulture);
            }
        }
        
        public static string Preview {
            get {
                return ResourceManager.GetString("Preview", resourceCulture);
            }
        }
        
        public static string FailedDownloadTitle {
            get {
                return ResourceManager.GetString("FailedDownloadTitle", resourceCulture);
            }
        }
        
        public static string FailedDownloadDescription {
            get {
                return ResourceManager.GetString("FailedDownloadDescription", resourceCulture);
            }
        }
        
        public static string ConfirmSendingImage {
            get {
                return ResourceManager.GetString("ConfirmSendingImage", resourceCulture);
            }
        }
        
        public static string Confirm {
            get {
                return ResourceManager.GetString("Confirm", resourceCulture);
            }
        }
        
        public static string ErrorMessageExpiration {
            get {
                return ResourceManager.GetString("ErrorMessageExpiration", resourceCulture);
            }
        }
        
        public static string MessageSubjectEmpty {
            get {
                return ResourceManager.GetString("MessageSubjectEmpty", resourceCulture);
            }
        }
        
        public static string MessageContentOrAttachmentEmpty {
            get {
                return ResourceManager.GetString("MessageContentOrAttachmentEmpty", resourceCulture);
            }
        }
        
        public static string SynchronizingMessages {
            get {
                return ResourceManager.GetString("SynchronizingMessages", resourceCulture);
            }
        }
        
        public static string UploadingMessages {
            get {
                return ResourceManager.GetString("UploadingMessages", resourceCulture);
            }
        }
        
        public static string RequestedStopVideoConference {
            get {
                return ResourceManager.GetString("RequestedStopVideoConference", resourceCulture);
            }
        }
        
        public static string ReturnToCall {
            get {
                return ResourceManager.GetString("ReturnToCall", resourceCulture);
            }
        }
        
        public static string CopiedMessage {
            get {
                return ResourceManager.GetString("CopiedMessage", resourceCulture);
            }
        }
        
        public static string SettingRemoteWipeTitle {
            get {
                return ResourceManager.GetString("SettingRemoteWipeTitle", resourceCulture);
            }
        }
        
        public static string SettingRemoteWipeDescription {
            get {
                return ResourceManager.GetString("SettingRemoteWipeDescription", resourceCulture);
            }
        }
        
        public static string FolderAlreadyExists {
            get {
                return ResourceManager.GetString("FolderAlreadyExists", resourceCulture);
            }
        }
        
        public static string FileAlreadyExists {
            get {
                return ResourceManager.GetString("FileAlreadyExists", resourceCulture);
            }
        }
        
        public static string ContactsFirstTabText {
            get {
                return ResourceManager.GetString("ContactsFirstTabText", resourceCulture);
            }
        }
        
        public static string ContactsSecondTabText {
            get {
                return ResourceManager.GetString("ContactsSecondTabText", resourceCulture);
            }
        }
        
        public static string FileMenuTitle {
            get {
                return ResourceManager.GetString("FileMenuTitle", resourceCulture);
            }
        }
        
        public static string FileMenuFolder {
            get {
                return ResourceManager.GetString("FileMenuFolder", resourceCulture);
            }
        }
        
        public static string FileMenuUpload {
            get {
                return ResourceManager.GetString("FileMenuUpload", resourceCulture);
            }
        }
        
        public static string FileMenuCamera {
            get {
                return ResourceManager.GetString("FileMenuCamera", resourceCulture);
            }
        }
        
        public static string SynchronizingContacts {
            get {
                return ResourceManager.GetString("SynchronizingContacts", resourceCulture);
            }
        }
        
        public static string SynchronizingInvites {
            get {
                return ResourceManager.GetString("SynchronizingInvites", resourceCulture);
            }
        }
        
        public static string NewInviteNotification {
            get {
                return ResourceManager.GetString("NewInviteNotification", resourceCulture);
            }
        }
        
        public static string NewInviteNotificationTitle {
            get {
                return ResourceManager.GetString("NewInviteNotificationTitle", resourceCulture);
            }
        }
        
        public static string Mine {
            get {
                return ResourceManager.GetString("Mine", resourceCulture);
            }
        }
        
        public static string Particular {
            get {
                return ResourceManager.GetString("Particular", resourceCulture);
            }
        }
        
        public static string SharedWithMe {
            get {
                return ResourceManager.GetString("SharedWithMe", resourceCulture);
            }
        }
        
        public static string SaveUserKeyWarning {
            get {
                return ResourceManager.GetString("SaveUserKeyWarning", resourceCulture);
            }
        }
        
        public static string SaveUserKeyInfo {
            get {
                return ResourceManager.GetString("SaveUserKeyInfo", resourceCulture);
            }
        }
        
        public static string Forwarded {
            get {
                return ResourceManager.GetString("Forwarded", resourceCulture);
            }
        }
        
        public static string ReceivedNewMessage {
            get {
                return ResourceManager.GetString("ReceivedNewMessage", resourceCulture);
            }
        }
        
        public static string SecurityQuestion1 {
            get {
                return ResourceManager.GetString("SecurityQuestion1", resourceCulture);
            }
        }
        
        public static string SecurityQuestion2 {
            get {
                return ResourceManager.GetString("SecurityQuestion2", resourceCulture);
            }
        }
        
        public static string SecurityQuestion3 {
            get {
                return ResourceManager.GetString("SecurityQuestion3", resourceCulture);
            }
        }
        
        public static string SecurityQuestion4 {
            get {
                return ResourceManager.GetString("SecurityQuestion4", resourceCulture);
            }
        }
        
        public static string SecurityQuestion5 {
            get {
                return ResourceManager.GetString("SecurityQuestion5", resourceCulture);
            }
        }
        
        public static string SecurityQuestion6 {
            get {
                return ResourceManager.GetString("SecurityQuestion6", resourceCulture);
            }
        }
        
        public static string SecurityQuestion7 {
            get {
                return ResourceManager.GetString("SecurityQuestion7", resourceCulture);
            }
        }
        
        public static string SecurityQuestion8 {
            get {
                return ResourceManager.GetString("SecurityQuestion8", resourceCulture);
            }
        }
        
        public static string SecurityQuestion9 {
            get {
                return ResourceManager.GetString("SecurityQuestion9", resourceCulture);
            }
        }
        
        public static string InvalidLicenceCode {
            get {
                return ResourceManager.GetString("InvalidLicenceCode", resourceCulture);
            }
        }
        
        public static string LicenceNotFound {
            get {
                return ResourceManager.GetString("LicenceNotFound", resourceCulture);
            }
        }
        
        public static string LoadCountriesError {
            get {
                return ResourceManager.GetString("LoadCountriesError", resourceCulture);
            }
        }
        
        public static string NameRequired {
            get {
                return ResourceManager.GetString("NameRequired", resourceCulture);
            }
        }
        
        public static string InvalidName {
            get {
                return ResourceManager.GetString("InvalidName", resourceCulture);
            }
        }
        
        public static string InvalidEmail {
            get {
                return ResourceManager.GetString("InvalidEmail", resourceCulture);
            }
        }
        
        public static string EmailRequired {
            get {
                return ResourceManager.GetString("EmailRequired", resourceCulture);
            }
        }
        
        public static string EmailAlreadyRegistered {
            get {
                return ResourceManager.GetString("EmailAlreadyRegistered", resourceCulture);
            }
        }
        
        public static string PhoneNumberRequired {
            get {
                return ResourceManager.GetString("PhoneNumberRequired", resourceCulture);
            }
        }
        
        public static string InvalidPhoneNumber {
            get {
                return ResourceManager.GetString("InvalidPhoneNumber", resourceCulture);
            }
        }
        
        public static string PhonenumberAlreadyRegistered {
            get {
                return ResourceManager.GetString("PhonenumberAlreadyRegistered", resourceCulture);
            }
        }
        
        public static string WeakPassword {
            get {
                return ResourceManager.GetString("WeakPassword", resourceCulture);
            }
        }
        
        public static string ActivationsError {
            get {
                return ResourceManager.GetString("ActivationsError", resourceCulture);
            }
        }
        
        public static string ConfirmationEmailRequired {
            get {
                return ResourceManager.GetString("ConfirmationEmailRequired", resourceCulture);
            }
        }
        
        public static string ConfirmationEmailDoNotMatch {
            get {
                return ResourceManager.GetString("ConfirmationEmailDoNotMatch", resourceCulture);
            }
        }
        
        public static string CountryRequired {
            get {
                return ResourceManager.GetString("CountryRequired", resourceCulture);
            }
        }
        
        public static string SecurityQuestionOneRequired {
            get {
                return ResourceManager.GetString("SecurityQuestionOneRequired", resourceCulture);
            }
        }
        
        public static string SecurityQuestionAnswerOneRequired {
            get {
                return ResourceManager.GetString("SecurityQuestionAnswerOneRequired", resourceCulture);
            }
        }
        
        public static string SecurityQuestionTwoRequired {
            get {
                return ResourceManager.GetString("SecurityQuestionTwoRequired", resourceCulture);
            }
        }
        
        public static string SecurityQuestionAnswerTwoRequired {
            get {
                return ResourceManager.GetString("SecurityQuestionAnswerTwoRequired", resourceCulture);
            }
        }
        
        public static string PasswordRequired {
            get {
                return ResourceManager.GetString("PasswordRequired", resourceCulture);
            }
        }
        
        public static string PasswordConfirmationRequired {
            get {
                return ResourceManager.GetString("PasswordConfirmationRequired", resourceCulture);
            }
        }
        
        public static string ConfirmationPasswordDoNotMatch {
            get {
                return ResourceManager.GetString("ConfirmationPasswordDoNotMatch", resourceCulture);
            }
        }
        
        public static string ActivateMyAccount {
            get {
                return ResourceManager.GetString("ActivateMyAccount", resourceCulture);
            }
        }
        
        public static string Activate {
            get {
                return ResourceManager.GetString("Activate", resourceCulture);
            }
        }
        
        public static string Activation {
            get {
                return ResourceManager.GetString("Activation", resourceCulture);
            }
        }
        
        public static string ActivationCode {
            get {
                return ResourceManager.GetString("ActivationCode", resourceCulture);
            }
        }
        
        public static string ActivationCodeUPPER {
            get {
                return ResourceManager.GetString("ActivationCodeUPPER", resourceCulture);
            }
        }
        
        public static string Quamefen {
            get {
                return ResourceManager.GetString("Quamefen", resourceCulture);
            }
        }
        
        public static string CodeSuccessfullyValidated {
            get {
                return ResourceManager.GetString("CodeSuccessfullyValidated", resourceCulture);
            }
        }
        
        public static string YourSecurity {
            get {
                return ResourceManager.GetString("YourSecurity", resourceCulture);
            }
        }
        
        public static string HasStarted {
            get {
                return ResourceManager.GetString("HasStarted", resourceCulture);
            }
        }
        
        public static string Oraganization {
            get {
                return ResourceManager.GetString("Oraganization", resourceCulture);
            }
        }
        
        public static string CompleteRegistration {
            get {
                return ResourceManager.GetString("CompleteRegistration", resourceCulture);
            }
        }
        
        public static string Registration {
            get {
                return ResourceManager.GetString("Registration", resourceCulture);
            }
        }
        
        public static string FillWithInformation {
            get {
                return ResourceManager.GetString("FillWithInformation", resourceCulture);
            }
        }
        
        public static string Fullname {
            get {
                return ResourceManager.GetString("Fullname", resourceCulture);
            }
        }
        
        public static string ConfirmEmail {
            get {
                return ResourceManager.GetString("ConfirmEmail", resourceCulture);
            }
        }
        
        public static string Cellphone {
            get {
                return ResourceManager.GetString("Cellphone", resourceCulture);
            }
        }
        
        public static string Next1of3 {
            get {
                return ResourceManager.GetString("Next1of3", resourceCulture);
            }
        }
        
        public static string Country {
            get {
                return ResourceManager.GetString("Country", resourceCulture);
            }
        }
        
        public static string QuestionSecret1 {
            get {
                return ResourceManager.GetString("QuestionSecret1", resourceCulture);
            }
        }
        
        public static string AnswerSecret1 {
            get {
                return ResourceManager.GetString("AnswerSecret1", resourceCulture);
            }
        }
        
        public static string QuestionSecret2 {
            get {
                return ResourceManager.GetString("QuestionSecret2", resourceCulture);
            }
        }
        
        public static string AnswerSecret2 {
            get {
                return ResourceManager.GetString("AnswerSecret2", resourceCulture);
            }
        }
        
        public static string Next2of3 {
            get {
                return ResourceManager.GetString("Next2of3", resourceCulture);
            }
        }
        
        public static string YourPasswordMustContain {
            get {
                return ResourceManager.GetString("YourPasswordMustContain", resourceCulture);
            }
        }
        
        public static string PasswordSpecs {
            get {
                return ResourceManager.GetString("PasswordSpecs", resourceCulture);
            }
        }
        
        public static string Finish {
            get {
                return ResourceManager.GetString("Finish", resourceCulture);
            }
        }
        
        public static string VerifiedEmail {
            get {
                return ResourceManager.GetString("VerifiedEmail", resourceCulture);
            }
        }
        
        public static string VerifiedEmailSpecs {
            get {
                return ResourceManager.GetString("VerifiedEmailSpecs", resourceCulture);
            }
        }
        
        public static string VerifiedEmailNotReceived {
            get {
                return ResourceManager.GetString("VerifiedEmailNotReceived", resourceCulture);
            }
        }
        
        public static string Your {
            get {
                return ResourceManager.GetString("Your", resourceCulture);
            }
        }
        
        public static string RequiresABackup {
            get {
                return ResourceManager.GetString("RequiresABackup", resourceCulture);
            }
        }
        
        public static string ForSecurityReasons {
            get {
                return ResourceManager.GetString("ForSecurityReasons", resourceCulture);
            }
        }
        
        public static string InCasesOfLostPassword {
            get {
                return ResourceManager.GetString("InCasesOfLostPassword", resourceCulture);
            }
        }
        
        public static string SaveBackupFile {
            get {
                return ResourceManager.GetString("SaveBackupFile", resourceCulture);
            }
        }
        
        public static string SkipAndFinish {
            get {
                return ResourceManager.GetString("SkipAndFinish", resourceCulture);
            }
        }
        
        public static string CreatingYourRegistration {
            get {
                return ResourceManager.GetString("CreatingYourRegistration", resourceCulture);
            }
        }
        
        public static string YourAccount {
            get {
                return ResourceManager.GetString("YourAccount", resourceCulture);
            }
        }
        
        public static string IsActivated {
            get {
                return ResourceManager.GetString("IsActivated", resourceCulture);
            }
        }
        
        public static string BackupSaved {
            get {
                return ResourceManager.GetString("BackupSaved", resourceCulture);
            }
        }
        
        public static string AccountActivated {
            get {
                return ResourceManager.GetString("AccountActivated", resourceCulture);
            }
        }
        
        public static string ConfirmingYourEmail {
            get {
                return ResourceManager.GetString("ConfirmingYourEmail", resourceCulture);
            }
        }
        
        public static string ConfirmedEmail {
            get {
                return ResourceManager.GetString("ConfirmedEmail", resourceCulture);
            }
        }
        
        public static string RequestedRegistration {
            get {
                return ResourceManager.GetString("RequestedRegistration", resourceCulture);
            }
        }
        
        public static string SuccessfullyValidatedCode {
            get {
                return ResourceManager.GetString("SuccessfullyValidatedCode", resourceCulture);
            }
        }
        
        public static string Organization {
            get {
                return ResourceManager.GetString("Organization", resourceCulture);
            }
        }
        
        public static string FillInTheFollowingInformation {
            get {
                return ResourceManager.GetString("FillInTheFollowingInformation", resourceCulture);
            }
        }
        
        public static string YourPersonalPasswordHasBeenChangedSuccessfully {
            get {
                return ResourceManager.GetString("YourPersonalPasswordHasBeenChangedSuccessfully", resourceCulture);
            }
        }
        
        public static string ChangePassword {
            get {
                return ResourceManager.GetString("ChangePassword", resourceCulture);
            }
        }
        
        public static string CurrentPassword {
            get {
                return ResourceManager.GetString("CurrentPassword", resourceCulture);
            }
        }
        
        public static string RecoveryPassword {
            get {
                return ResourceManager.GetString("RecoveryPassword", resourceCulture);
            }
        }
        
        public static string BackupFile {
            get {
                return ResourceManager.GetString("BackupFile", resourceCulture);
            }
        }
        
        public static string NewPassword {
            get {
                return ResourceManager.GetString("NewPassword", resourceCulture);
            }
        }
        
        public static string RecoveryAssistant {
            get {
                return ResourceManager.GetString("RecoveryAssistant", resourceCulture);
            }
        }
        
        public static string BackupFileDesc {
            get {
                return ResourceManager.GetString("BackupFileDesc", resourceCulture);
            }
        }
        
        public static string SecurityQuestions {
            get {
                return ResourceManager.GetString("SecurityQuestions", resourceCulture);
            }
        }
        
        public static string PasswordChangeCompletedSuccessfully {
            get {
                return ResourceManager.GetString("PasswordChangeCompletedSuccessfully", resourceCulture);
            }
        }
        
        public static string Requesting {
            get {
                return ResourceManager.GetString("Requesting", resourceCulture);
            }
        }
        
        public static string ConfirmTheNewPassword {
            get {
                return ResourceManager.GetString("ConfirmTheNewPassword", resourceCulture);
            }
        }
        
        public static string RecoveryAssistantDesc {
            get {
                return ResourceManager.GetString("RecoveryAssistantDesc", resourceCulture);
            }
        }
        
        public static string BackupFileName {
            get {
                return ResourceManager.GetString("BackupFileName", resourceCulture);
            }
        }
        
        public static string InCaseOfForgettingYourPassword {
            get {
                return ResourceManager.GetString("InCaseOfForgettingYourPassword", resourceCulture);
            }
        }
        
        public static string SetNewPasswordInProgress {
            get {
                return ResourceManager.GetString("SetNewPasswordInProgress", resourceCulture);
            }
        }
        
        public static string BackupMyAccessKey {
            get {
                return ResourceManager.GetString("BackupMyAccessKey", resourceCulture);
            }
        }
        
        public static string PleaseEnterYourEmailOrPhoneRegistered {
            get {
                return ResourceManager.GetString("PleaseEnterYourEmailOrPhoneRegistered", resourceCulture);
            }
        }
        
        public static string SearchYourFile {
            get {
                return ResourceManager.GetString("SearchYourFile", resourceCulture);
            }
        }
        
        public static string Or {
            get {
                return ResourceManager.GetString("Or", resourceCulture);
            }
        }
        
        public static string PleaseWait {
            get {
                return ResourceManager.GetString("PleaseWait", resourceCulture);
            }
        }
        
        public static string CheckingUserAndKeys {
            get {
                return ResourceManager.GetString("CheckingUserAndKeys", resourceCulture);
            }
        }
        
        public static string ChangeYourPasswordOrDaveTheKeyBackupFile {
            get {
                return ResourceManager.GetString("ChangeYourPasswordOrDaveTheKeyBackupFile", resourceCulture);
            }
        }
        
        public static string ValidatingYourCodeOfActivation {
            get {
                return ResourceManager.GetString("ValidatingYourCodeOfActivation", resourceCulture);
            }
        }
        
        public static string LoadingListOfCountries {
            get {
                return ResourceManager.GetString("LoadingListOfCountries", resourceCulture);
            }
        }
        
        public static string LoadingLicenseInformation {
            get {
                return ResourceManager.GetString("LoadingLicenseInformation", resourceCulture);
            }
        }
        
        public static string CurrentPasswordDoNotMatch {
            get {
                return ResourceManager.GetString("CurrentPasswordDoNotMatch", resourceCulture);
            }
        }
        
        public static string AnswersToSecurityQuestionsDoNotMatch {
            get {
                return ResourceManager.GetString("AnswersToSecurityQuestionsDoNotMatch", resourceCulture);
            }
        }
        
        public static string YouNeedToLoginAgainWithTheNewPassword {
            get {
                return ResourceManager.GetString("YouNeedToLoginAgainWithTheNewPassword", resourceCulture);
            }
        }
        
        public static string UserDoesNotExistOrInvalidRecoveryFile {
            get {
                return ResourceManager.GetString("UserDoesNotExistOrInvalidRecoveryFile", resourceCulture);
            }
        }
        
        public static string ForgotMyPassword {
            get {
                return ResourceManager.GetString("ForgotMyPassword", resourceCulture);
            }
        }
        
        public static string SetNewPassword {
            get {
                return ResourceManager.GetString("SetNewPassword", resourceCulture);
            }
        }
        
        public static string ConfirmPasswordChange {
            get {
                return ResourceManager.GetString("ConfirmPasswordChange", resourceCulture);
            }
        }
        
        public static string NotQRCodeQuamefen {
            get {
                return ResourceManager.GetString("NotQRCodeQuamefen", resourceCulture);
            }
        }
        
        public static string About {
            get {
                return ResourceManager.GetString("About", resourceCulture);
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
        
        public static string In {
            get {
                return ResourceManager.GetString("In", resourceCulture);
            }
        }
        
        public static string Wrote {
            get {
                return ResourceManager.GetString("Wrote", resourceCulture);
            }
        }
    }
}
