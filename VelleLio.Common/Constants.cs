/*
 * Gathers the numeric and string codes that other layers compare against stored dictionary values:
 * statuses, types, error codes, bit masks, limits, block sizes and timeouts, grouped by region.
 * Most entries are const, so C# copies their values into each calling assembly at compile time,
 * and a changed value takes effect there only after that assembly is rebuilt. Four static methods
 * return lookup data: word separators, MIF language names, a code page to charset translation, and
 * an extension method that turns a WorkStates value into a stored job state.
 */
using System;

namespace VelleLio.Common
{
    /// <summary>
    /// The set of frequently used typed constants reflecting the database dictionaries content
    /// </summary>
    public static class Constants
    {
        #region Communication Channel Settings
        /// <summary>
        /// Both ports are strings, so any numeric use needs parsing. They are two separate
        /// settings, and nothing here chooses between them.
        /// </summary>
        public const string MiddlewarePort = "80";
        public const string MiddlewarePort2 = "9080";
        #endregion

        #region Word ML 2007 Mappings

        /// <summary>
        /// XML names are matched by namespace URI as a plain string, so element lookups in
        /// WordprocessingML content must use this value character for character.
        /// </summary>
        public const string wordmlNamespace = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";

        #endregion

        #region Currency Constants

        /// <summary>
        /// If no loaded currency has this Id, SystemCurrencyCollection.GetAbbreviation returns an
        /// empty string for it.
        /// </summary>
        public const long DefaultCurrencyId = 8;

        #endregion

        #region Cache Constants

        public const int CacheReadBlock = 1000000;

        #endregion

        #region Group Names Constants

        /// <summary>
        /// A new array is built on every call, so a caller can change its copy without affecting
        /// anyone else. Passed to string.Split without RemoveEmptyEntries, "Hello, world!" yields
        /// "Hello", "", "world" and "". The empty entries come from the comma and space standing
        /// next to each other and from the '!' ending the text. Tabs, hyphens and apostrophes are
        /// not in the set, so "don't" stays one word.
        /// </summary>
        public static char[] GetSpellCheckerWordSeparators()
        {
            char[] charSeparators = new char[] { ' ', '\n', '\r', '.', ',', ';', '?', '!', ':', '>', '<', '/', '(', ')', '[', ']' };
            return charSeparators;
        }

        #endregion        

        #region Analysis Status Priority

        public const int AnalysisPriority_Lowest = 99;

        #endregion

        #region Login Error Constants

        /// <summary>
        /// Login and registration codes are separate sets that share numbers. 0 means no error in
        /// both, and 10 and 11 carry matching meanings in each. 7, however, is Blocked here but
        /// DatabaseError among the registration codes, so a bare number can only be read together
        /// with the set it came from.
        /// </summary>
        public const int LoginError_NoError = 0;
        public const int LoginError_WrongCredentials = 1;
        public const int LoginError_Blocked = 7;
        public const int LoginError_PasswordExpired = 8;
        public const int LoginError_EmailNotConfirmed = 10;
        public const int LoginError_NoAcceptedBySupervisor = 11;

        #endregion

        #region Registration Error Constants

        public const int RegistrationError_NoError = 0;
        public const int RegistrationError_LoginExists = 5;
        public const int RegistrationError_RecordNotFound = 6;
        public const int RegistrationError_DatabaseError = 7;
        public const int RegistrationError_EmailNotConfirmed = 10;
        public const int RegistrationError_NotAcceptedBySupervisor = 11;

        #endregion

        #region Project Constants

        /// <summary>
        /// X days to prevent changes in product after order sent
        /// </summary>
        public const int ProjectBlockPeriod = 180;

        #region Project Status

        /// <summary>
        /// Status codes run 0 to 9, and no status uses 5. A stored value of 5, or any value outside
        /// this list, matches none of these names.
        /// </summary>
        public const long ProjectStatus_Unknown = 0; //Unknown status(corrupt record)
        public const long ProjectStatus_InPreparation = 1; //Project in preparation.
        public const long ProjectStatus_InProgress = 2; // Project submited.(In progress) 
        public const long ProjectStatus_Completed = 3; //Project completed and can be downloaded.
        public const long ProjectStatus_Query = 4; //Project is frozen because of a query
        public const long ProjectStatus_Archiving = 6; //Project is archiving
        public const long ProjectStatus_InArchive = 7; //Project is archived
        public const long ProjectStatus_OnHold = 8; //Project is on hold
        public const long ProjectStatus_Holding = 9; //Project holding task is in progress...

        #endregion

        #region Project Settings Flags

        /// <summary>
        /// These are bit flags, combined with OR and tested with AND. For example, a settings value
        /// of 0x0005 has NativeCheck (0x0001) and Unused2 (0x0004) set: 0x0005 &amp; 0x0001 is
        /// nonzero, while 0x0005 &amp; 0x0002 is zero.
        /// </summary>
        public const long ProjectSettingsMask_NativeCheck = 0x0001;
        public const long ProjectSettingsMask_Unused1 = 0x0002;
        public const long ProjectSettingsMask_Unused2 = 0x0004;
        public const long ProjectSettingsMask_Unused3 = 0x0008;

        #endregion

        #region Project Types

        /// <summary>
        /// No project type uses the value 3.
        /// </summary>
        public const long ProjectType_Standard = 1;
        public const long ProjectType_Fast = 2;
        public const long ProjectType_PrivateTeam = 4;
        public const long ProjectType_GitHub = 5;               // this is not the same as UseGitHubRepository bit in ProjectType

        #endregion

        #region Job States

        /// <summary>
        /// ToDBStates at the end of this class maps WorkStates onto these four stored states.
        /// NotAllocated receives every state that the method does not name.
        /// </summary>
        public const long JobState_Waiting = 0;
        public const long JobState_Accepted = 1;
        public const long JobState_Rejected = 2;
        public const long JobState_NotAllocated = 3;

        #endregion

        #region Project Files Constants

        #region Project File Types

        /// <summary>
        /// File types are plain values from 0 to 5, compared for equality. They are not combinable
        /// flags, unlike the masks below.
        /// </summary>
        public const long ProjectFileType_SourceFile = 0;
        public const long ProjectFileType_InstructionFile = 1;
        public const long ProjectFileType_DeliveryFile = 2;
        public const long ProjectFileType_CustomFile = 3;
        public const long ProjectFileType_ReferenceFile = 4;
        public const long ProjectFileType_UnsupportedSource = 5;

        #endregion

        #region Project File Misc Flags

        /// <summary>
        /// These two bits can be combined: a file marked both for processing and for rewriting
        /// holds 0x0003, and testing it with AND against either mask gives a nonzero result.
        /// </summary>
        public const long ProjectFileMask_ForProcessing = 0x0001;
        public const long ProjectFileMask_ForRewriting = 0x0002;

        #endregion

        #endregion

        #endregion

        #region Proposal Constants

        public const int ProposalTechnicalTreshold = 55;                    // minimum matching value of TM proposal

        #endregion

        #region Analysis Penalties

        /// <summary>
        /// Penalty ids skip 2. SharedTM stands apart from the other ids at 7.
        /// </summary>
        public const long Penalty_ReferenceTMID = 0;
        public const long Penalty_PublicTMID = 1;
        public const long Penalty_DomainID = 3;
        public const long Penalty_TagsMismatchID = 4;
        public const long Penalty_FilterMismatchID = 5;
        public const long Penalty_Multiple100ID = 6;

        public const long Penalty_SharedTM = 7;

        #endregion

        #region UserProjectRole

        /// <summary>
        /// Role numbers 1 to 3 equal the Service_* and WorkType_* values for translation, review
        /// and terminology, so for those three kinds of work the sets line up number for number.
        /// </summary>
        public const long UserProjectRole_None = 0;
        public const long UserProjectRole_Translation = 1;
        public const long UserProjectRole_Review = 2;
        public const long UserProjectRole_Terminology = 3;
        public const long UserProjectRole_ProjectManager = 4;
        public const long UserProjectRole_ExternalReviewer = 5;       // special role for offline projects with external review
        public const long UserProjectRole_OtherProjectManager = 6;    // projects other than own in my team

        #endregion

        /// <summary>
        /// Stellar User Types from TUDB
        /// </summary>
        public const long UserType_Administrator = 0;
        /// <summary>
        /// User type codes run from 100 to 110 without gaps, after Administrator at 0. The
        /// ClientType codes below reuse 100 to 103, so a number alone does not show whether it is a
        /// user type or a client type.
        /// </summary>
        public const long UserType_OutsourcerSuperUser = 100;          //tylko jeden dla danego outsourcera
        public const long UserType_OutsourcerProjectManager = 101;
        public const long UserType_OutsourcerLinguist = 102;
        public const long UserType_AgencySuperUser = 103;            //tylko jeden dla danej agencji
        public const long UserType_AgencyProjectManager = 104;
        public const long UserType_AgencyTranslator = 105;
        public const long UserType_Translator = 106;
        public const long UserType_TeamLeader = 107;
        public const long UserType_OutsourcerInCountryReviewer = 108;
        public const long UserType_PortalUser = 109;                   //for payments in portal
        public const long UserType_PersonalUser = 110;


        #region User States from TUDB

        public const long UserState_Normal = 1;
        public const long UserState_Blocked = 2;

        #endregion

        #region Client Types in TUDB

        public const long ClientType_Translator = 100;
        public const long ClientType_Agency = 101;
        public const long ClientType_Outsourcer = 102;
        public const long ClientType_SmallAgency = 103;

        #endregion

        #region Free Accounts Limits

        public const int FreeAccLimit_ProjectsOutsourcerSuperUser = 2;
        public const int FreeAccLimit_ProjectsOutsourcerProjectManager = 2;
        public const int FreeAccLimit_ProjectsOutsourcerInCountryReviewer = 0;
        public const int FreeAccLimit_ProjectsAgencySuperUser = 1;
        public const int FreeAccLimit_ProjectsAgencyProjectManager = 1;
        public const int FreeAccLimit_ProjectsAgencyTranslator = 0;
        public const int FreeAccLimit_Translator = 1;
        public const int FreeAccLimit_TeamLeader = 1;

        #endregion

        #region Coupon constants

        public const int Coupon_WordsForFree = 1;

        #endregion

        #region TeamMembership

        /// <summary>
        /// Membership states run from -1 to 2, and New is the only negative value.
        /// </summary>
        public const long TeamMembershipStatus_New = -1;
        public const long TeamMembershipStatus_Invited = 0;
        public const long TeamMembershipStatus_Confirmed = 1;
        public const long TeamMembershipStatus_Rejected = 2;

        #endregion

        #region Offer

        // offers are converted to ShoppingOrders, hence the constant
        public const string OfferConfirmationPage = " http://www.platform.example/Translation/Offer";

        #endregion

        #region Services

        public const long Service_Translation = 1;
        public const long Service_Proofreading = 2;
        public const long Service_Terminology = 3;

        #endregion

        #region Calendar Day Types
        /// <summary>
        /// The two package day types sit at 99998 and 99999, far above the holiday and day-off
        /// codes, so the two groups cannot collide.
        /// </summary>
        public const long Calendar_PackageTranRev = 99998;
        public const long Calendar_PackageTerm = 99999;

        public const long Calendar_Holiday = 1;
        public const long Calendar_DayOff = 2;

        #endregion

        #region File Status Constants

        /// <summary>
        /// The three phases use parallel codes. Each has a base of 0, 1000 or 1100, plus a step: 0
        /// Undefined, 1 Waiting, 2 InProgress, 3 OK, 4 Error. For example, 1003 minus 1000 gives 3,
        /// the same step as PreprocessingOK. The range a status falls in also identifies its phase.
        /// </summary>
        public const long FileStatus_PreprocessingUndefined = 0;
        public const long FileStatus_PreprocessingWaiting = 1;
        public const long FileStatus_PreprocessingInProgress = 2;
        public const long FileStatus_PreprocessingOK = 3;
        public const long FileStatus_PreprocessingError = 4;

        public const long FileStatus_TranslatingUndefined = 1100;
        public const long FileStatus_TranslatingWating = 1101;
        public const long FileStatus_TranslatingInProgress = 1102;
        public const long FileStatus_TranslatingOK = 1103;
        public const long FileStatus_TranslatingError = 1104;

        public const long FileStatus_RewritingUndefined = 1000;
        public const long FileStatus_RewritingWaiting = 1001;
        public const long FileStatus_RewritingInProgress = 1002;
        public const long FileStatus_RewritingOK = 1003;
        public const long FileStatus_RewritingError = 1004;

        #endregion

        #region File Preprocessing Errors

        /// <summary>
        /// Preprocessing error codes run from 0 to 3, and the two revert failures sit apart at 99
        /// and 100.
        /// </summary>
        public const int FileProcessingError_NoError = 0;
        public const int FileProcessingError_Unknown = 1;
        public const int FileProcessingError_WordRevisions = 2;
        public const int FileProcessingError_AlreadOpened = 3;
        public const int FileProcessingError_CannotAutoRevert = 99;
        public const int FileProcessingError_CannotRevert = 100;

        #endregion

        #region Analysis Status Constants

        /// <summary>
        /// Analysis states rise from -1 (not queued) through 0 (queued) and 1 (running) to 2
        /// (done).
        /// </summary>
        public const int AnalysisStatus_NotQueued = -1;
        public const int AnalysisStatus_InQueue = 0;
        public const int AnalysisStatus_InProgress = 1;
        public const int AnalysisStatus_Done = 2;

        /// <summary>
        /// These task ids are long values and form a set separate from the int analysis states
        /// above, although both sets use 1 and 2.
        /// </summary>
        public const long AnalysisStatusTask_AnalysisCompilation = 1;
        public const long AnalysisStatusTask_TermbaseExtraction = 2;
        public const long AnalysisStatusTask_TermbaseLoading = 3;
        public const long AnalysisStatusTask_TermbaseCompilation = 4;

        #endregion

        #region TM Constants

        public const int TMCopyQueueTreshold = 30000;

        /// <summary>
        /// Project TM settings bits are tested with AND, in the same way as the project settings
        /// masks.
        /// </summary>
        public const int TMProjSettingsMask_DontUseNonEquiv = 0x0001;
        public const int TMProjSettingsMask_DoWykorzystania1 = 0x0002;
        public const int TMProjSettingsMask_DoWykorzystania2 = 0x0004;

        public const int TMType_Standalone = 0;
        public const int TMType_Project = 1;
        public const int TMType_Held = 2;                          // technical type, do not display in UI
        public const int TMType_Deleted = 3;                       // technical type, do not display in UI
        public const int TMType_Hidden = 4;                        // displayed in UI, but not in TM list

        public const long TMRole_Standard = 1;
        public const long TMRole_FastProject = 2;
        public const long TMRole_FastProjectCollector = 102;    // this is virtual role not added to database

        /// <summary>
        /// Access levels run from 0 to 4, with Unknown at 0.
        /// </summary>
        public const int TMTermAccess_Unknown = 0;
        public const int TMTermAccess_Private = 1;
        public const int TMTermAccess_Protected = 2;
        public const int TMTermAccess_Published = 3;
        public const int TMTermAccess_Public = 4;

        #endregion

        #region Team Constants

        public const int TeamType_All = 0;
        public const int TeamType_Standard = 1;
        public const int TeamType_FastProject = 2;

        #endregion

        #region TMX Import Constants

        /// <summary>
        /// These import modes are distinct choices for a concept that already exists. They are not
        /// flags, and 0 is a valid mode.
        /// </summary>
        public const int ConceptConflictDuplicate = 0;
        public const int ConceptConflictMergeOverwrite = 1;
        public const int ConceptConflictMergeKeepOld = 2;

        #endregion

        #region KickOff Task Queue Status

        public const int KickOffQueueTaskStatus_Waiting = 0;
        public const int KickOffQueueTaskStatus_InProgress = 1;

        #endregion

        #region SegmentState Constants

        /// <summary>
        /// States 0 to 4 follow the order of the names. A comparison such as state &gt;=
        /// SegmentState_Translated therefore covers Translated, Reviewed and SignedOff.
        /// </summary>
        public const int SegmentState_NotTranslated = 0;
        public const int SegmentState_Pretranslated = 1;
        public const int SegmentState_Translated = 2;
        public const int SegmentState_Reviewed = 3;
        public const int SegmentState_SignedOff = 4;

        /// <summary>
        /// External review states form their own set from 0 to 2. The value 0 is shared with
        /// SegmentState_NotTranslated but means NotReviewed in this set.
        /// </summary>
        public const int SegmentStateExternalReview_NotReviewed = 0;
        public const int SegmentStateExternalReview_Rejected = 1;
        public const int SegmentStateExternalReview_Accepted = 2;

        #endregion

        #region SegmentCommit Methods

        /// <summary>
        /// Methods 1 to 4 pair a base repetition or a plain repetition with either all instances or
        /// the current context. The value 0 is a regular segment.
        /// </summary>
        public const int SegmentCommitMethod_RegularSegment = 0;
        public const int SegmentCommitMethod_BaseRepetitionAllInstances = 1;
        public const int SegmentCommitMethod_BaseRepetitionCurrentContext = 2;
        public const int SegmentCommitMethod_RepetitionAllInstances = 3;
        public const int SegmentCommitMethod_RepetitionCurrentContext = 4;

        #endregion

        #region Assignment Constants

        public const int WorkType_Translation = 1;
        public const int WorkType_Review = 2;
        public const int WorkType_Terminology = 3;

        #endregion

        #region Termbase Constants

        public const int TerminologyType_Simple = 1;
        public const int TerminologyType_Phrase = 2;
        public const int TerminologyType_Unknown = 3;

        public const int TermSource_SourceDocument = 1;
        public const int TermSource_User = 2;
        public const int TermSource_Import = 3;

        #endregion        

        #region Direct Client Status

        /// <summary>
        /// Contact is 0, the lead states are 1 to 3 and the client states are 4 to 6, so a status
        /// between 4 and 6 is one of the client states.
        /// </summary>
        public const long DirectClientStatus_Contact = 0;
        public const long DirectClientStatus_LeadActive = 1;
        public const long DirectClientStatus_LeadPostponed = 2;
        public const long DirectClientStatus_LeadLost = 3;
        public const long DirectClientStatus_ClientActive = 4;
        public const long DirectClientStatus_ClientInactive = 5;
        public const long DirectClientStatus_ClientLost = 6;

        #endregion

        #region Package Size Constants

        /// <summary>
        /// DefaultPackageSize, at 1500, is half of MaxRealWordPackageSize.
        /// </summary>
        public const int DefaultPackageSize = 1500;
        public const int MaxRealWordPackageSize = 3000;

        #endregion

        #region Translation Effort Treshold

        public const int ZeroTranslationEffortThreshold = 0;

        #endregion

        #region Pretranslation Constants

        public const int Pretranslation_Forbidden = 0;
        public const int Pretranslation_Possible = 1;
        public const int Pretranslation_Mandatory = 2;

        #endregion

        #region Notification & Chat Constants

        #region Message Types

        public const long MessageService_Team = 1;
        public const long MessageService_Job = 2;
        public const long MessageService_FastTeamProject = 3;

        public const long MessageCmd_Add = 1;
        public const long MessageCmd_Del = 2;
        public const long MessageCmd_Confirm = 3;
        public const long MessageCmd_AskFor = 4;
        public const long MessageCmd_Reject = 5;

        /// <summary>
        /// FastProjectOffer and FastProjectAccept reuse 1 and 2, the values of MessageCmd_Add and
        /// MessageCmd_Del. A command number therefore means something only together with the set it
        /// belongs to.
        /// </summary>
        public const long MessageCmd_FastProjectOffer = 1;
        public const long MessageCmd_FastProjectAccept = 2;

        #endregion        

        #endregion

        #region Language Constants

        public const long Language_None = 0;

        #endregion

        #region Main Queue Constants

        /// <summary>
        /// Queue task ids run from 1 to 14, and no task uses 2.
        /// </summary>
        public const long MainQueueTask_TMCopy = 1;
        public const long MainQueueTask_TermbaseMerge = 3;
        public const long MainQueueTask_HoldProject = 4;
        public const long MainQueueTask_QAReportProject = 5;
        public const long MainQueueTask_FastProject = 6;
        public const long MainQueueTask_ProjectTMMerge = 7;
        public const long MainQueueTask_FastProjectComplete = 8;
        public const long MainQueueTask_TMMerge = 9;
        public const long MainQueueTask_TerminologyRepoMerge = 10;
        public const long MainQueueTask_FastTeamProject = 11;
        public const long MainQueueTask_FastTeamProjectComplete = 12;
        public const long MainQueueTask_FastProjectPersonalUser = 13;   // this is virtual one not implemented in middleware
        public const long MainQueueTask_GitHubProject = 14;   

        /// <summary>
        /// Only these four queue tasks have a timeout here, and all four use 900.
        /// TerminologyRepoMerge carries the same value as the three noted above.
        /// </summary>
        public const int MainQueueTaskTimeout_TMCopy = 900;             // 15 minutes
        public const int MainQueueTaskTimeout_TermbaseMerge = 900;      // 15 minutes
        public const int MainQueueTaskTimeout_TMMerge = 900;            // 15 minutes
        public const int MainQueueTaskTimeout_TerminologyRepoMerge = 900;

        /// <summary>
        /// GitHub queue states run from 1 to 3 in the order the names progress.
        /// </summary>
        public const int GitHubQueueTask_Waiting = 1;
        public const int GitHubQueueTask_QualifiedForSync = 2;
        public const int GitHubQueueTask_Synchronizing = 3;

        #endregion

        #region Document Extension Constants

        public const int RepetitionLockTimeout = 120;

        /// <summary>
        /// Error codes are grouped by range: 1 to 3 for general failures, 1001 to 1005 for MIF,
        /// 2001 and 2002 for XML, and 999998 and 999999 at the top.
        /// </summary>
        public const long DocProcessingError_No = 0;
        public const long DocProcessingError_NotSupportedFile = 1;
        public const long DocProcessingError_QuotaLimit = 3;

        public const long DocProcessingError_MIFWrongFormat = 1001;
        public const long DocProcessingError_MIFUncnfmChanges = 1002;
        public const long DocProcessingError_MIFNoMifTag = 1003;
        public const long DocProcessingError_MIFLangNotSupported = 1004;
        public const long DocProcessingError_MIFVer7NotSupported = 1005;

        public const long DocProcessingError_XMLWrongFormat = 2001;
        public const long DocProcessingError_XMLParseForIts = 2002;

        public const long DocProcessingError_SegmentInsertError = 999998;
        public const long DocProcessingError_General = 999999;

        /// <summary>
        /// Warnings start at 10001, above every error code except the top two.
        /// </summary>
        public const long DocProcessingWarn_SegmentTooLong = 10001;
        public const long DocProcessingWarn_NoSegments = 10002;

        /// <summary>
        /// Info codes reuse small numbers. For example, DocProcessingInfo_WordPictures equals
        /// DocProcessingError_NotSupportedFile at 1, so the kind of code must be known before the
        /// number is read.
        /// </summary>
        public const long DocProcessingInfo_WordPictures = 1;
        public const long DocProcessingInfo_WordChangesAccepted = 2;
        public const long DocProcessingInfo_WordSmartTags = 501;

        public const long DocProcessingInfo_XlsxPictures = 1001;
        public const long DocProcessingInfo_PptxPictures = 2001;

        public const long DocProcessingPublicUploadQuota = 100000;  //Public file size quota 100 kB.
        public const long DocProcessingPublicFileQuota = 50000;     //Public file quota 50 kB.

        /// <summary>
        /// Filter ids run from 1 to 18 without gaps. None is -1, outside that range.
        /// </summary>
        public const long DocFilter_None = -1;
        public const long DocFilter_MSWord = 1;
        public const long DocFilter_XML = 2;
        public const long DocFilter_ASPX = 3;
        public const long DocFilter_MSExcel = 4;
        public const long DocFilter_MIF = 5;
        public const long DocFilter_IDML = 6;
        public const long DocFilter_HTML = 7;
        public const long DocFilter_MSPowerPoint = 8;
        public const long DocFilter_ODT = 9;
        public const long DocFilter_MSVisio = 10;
        public const long DocFilter_MSWord2003 = 11;
        public const long DocFilter_Txt = 12;
        public const long DocFilter_XliffHtml = 13;
        public const long DocFilter_XmlHtml = 14;
        public const long DocFilter_Resx = 15;
        public const long DocFilter_Xliff = 16;
        public const long DocFilter_Json = 17;
        public const long DocFilter_IosStrings = 18;

        #endregion

        #region GitHub Constants

        public const string GitSignatureName = "Translation Hub Platform";
        public const string GitSignatureEmail = "noreply@platform.example";
        public const string GitSubDirectory = "repo";

        #endregion

        #region File Upload Constants

        public const int FileUploadBlockSize = 64000;

        #endregion

        #region Middleware related constants

        public const string CurrentTUVersion = "4.0.0.2";
        public const uint TcpChannelConnectionTimeout = 90000;

        #endregion

        #region UI Update Conferences
        public const int ProjectFileListRefreshShort = 10;      // for how long should we refresh the list after we start a process
        public const long MinimalWordNumberForSplit = 500;      // SplitterDistances
        #endregion

        #region Project Time Line Colors
        /// <summary>
        /// Timeline categories run from 0 to 4 in this order: terminology, translation, review,
        /// completion, busy.
        /// </summary>
        public const int ProjectTimeLineTerminologyCategory = 0;
        public const int ProjectTimeLineTranslationCategory = 1;
        public const int ProjectTimeLineReviewCategory = 2;
        public const int ProjectTimeLineCompletionCategory = 3;
        public const int ProjectTimeLineBusyCategory = 4;
        #endregion

        #region AutoProcessId
        public const long AutoTranslationProcessId = -1;
        #endregion
 
        #region Analysis Refresh
        public const int AnalysisStatusRefreshPeriod = 10000;
        #endregion

        #region History Retention

        public const int AnalysisValidTime = 24;          // analysis is valid for specified hours (without repetitions recalculation) 

        #endregion

        #region Auto Repetition Constants

        public const int AutoRepetitionCheckTimer = 60000;

        #endregion

        #region Paging And Block Sizes

        /// <summary>
        /// TBXExportBlock has the same value as FileUploadBlockSize.
        /// </summary>
        public const int ProjectSegmentsPreviewPageSize = 50;
        public const int TermRepositoryPageSize = 50;
        public const int TMXDownloadSegmentBlock = 100;
        public const int TMXImportSegmentBlock = 300;
        public const int TermImportSegmentBlock = 25;
        public const int TBXExportBlock = 64000;

        #endregion

        #region File Import File Type List
        /// <summary>
        /// The array is rebuilt on every call, with NoLanguage first. Any lookup by index depends
        /// on this exact order: inserting or removing a name shifts every later position.
        /// </summary>
        public static string[] GetMifIOLanguages()
        {
            string[] lngList = { "NoLanguage", "Afrikaans", "Albanian", "Arabic (Algeria)", "Arabic (Bahrain)", "Arabic (Egypt)", "Arabic (General)", "Arabic (Iraq)", "Arabic (Jordan)", "Arabic (Kuwait)", "Arabic (Lebanon)", "Arabic (Libyan Arab Jamahiriya)", "Arabic (Morocco)", "Arabic (Oman)", "Arabic (Qatar)", "Arabic (Saudi Arabia)", "Arabic (Sudan)", "Arabic (Syrian Arab Republic)", "Arabic (Tunisia)", "Arabic (United Arab Emirates)", "Arabic (Yemen)", "Basque", "Belarusian", "Bulgarian", "Catalan", "Chinese (Simplified)", "Chinese (Traditional)", "Croatian", "Czech", "Danish", "Dutch (Belgium)", "Dutch (Netherlands)", "English (General)", "English (UK)", "English (US)", "Esperanto", "Estonian", "Faroese", "Finnish", "French (Belgium)", "French (Canada)", "French (France)", "French (Swiss)", "Galician", "German (Austria)", "German (Germany)", "German (Lichtenstein)", "German (Luxembourg)", "German (Swiss)", "Greek", "Greenlandic", "Hausa", "Hebrew", "Hungarian", "Icelandic", "Indonesian", "Irish (Gaelic)", "Italian", "Japanese", "Kazakh", "Kirghiz (Kyrgyz)", "Korean", "Kurdish (Latin)", "Latin", "Latvian", "Lithuanian", "Macedonian", "Malay/Malaysian", "Maltese", "Moldovan", "Mongolian", "Norwegian", "Persian", "Polish", "Portuguese (Brazil)", "Portuguese (Portugal)", "Romanian", "Russian", "Scottish Gaelic", "Sesotho", "Slovak", "Slovenian", "Spanish (Argentina)", "Spanish (Bolivia)", "Spanish (Chile)", "Spanish (Colombia)", "Spanish (Costa Rica)", "Spanish (Dominican Republic)", "Spanish (El Salvador)", "Spanish (Equador)", "Spanish (General)", "Spanish (Guatemala)", "Spanish (Honduras)", "Spanish (Mexico)", "Spanish (Nicaragua)", "Spanish (Panama)", "Spanish (Paraguay)", "Spanish (Peru)", "Spanish (Puerto Rico)", "Spanish (Uruguay)", "Spanish (US)", "Spanish (Venezuela)", "Swahili", "Swedish", "Tajik", "Tatar", "Thai", "Turkish", "Turkmen", "Uighur", "Ukrainian", "Vietnamese", "Welsh", "Xhosa", "Zulu" };
            return lngList;
        }
        #endregion

        #region Offline Localization Package Structure

        public const string SpellCheckerDictionariesDir = "VelleLioDictionaries";
        public const string OfflinePackagesDir = "VelleLioOffline";
        public const string XliffFileExtension = ".xlf";
        /// <summary>
        /// Translates a code page number given as text into a charset number, also as text, through
        /// a fixed switch. Matching is exact string comparison, so "1250" returns "238", but "
        /// 1250" or "01250" match nothing. A null cpg matches no case in a C# string switch, so it
        /// does not throw. Any unlisted value, null included, leaves r at its initial empty string.
        /// </summary>
        public static string GetCharsetFromCodePage(string cpg)
        {
            string r = "";
            switch (cpg)
            {
                case "1252": r = "0"; break;
                case "0": r = "1"; break;
                case "42": r = "2"; break;

                case "10000": r = "77"; break;
                case "10001": r = "78"; break;
                case "10003": r = "79"; break;
                case "10008": r = "80"; break;

                case "10002": r = "81"; break;
                case "10005": r = "83"; break;
                case "10004": r = "84"; break;
                case "10006": r = "85"; break;
                case "10081": r = "86"; break;
                case "10021": r = "87"; break;
                case "10029": r = "88"; break;
                case "10007": r = "89"; break;

                case "932": r = "128"; break;
                case "949": r = "129"; break;
                case "1361": r = "130"; break;
                case "936": r = "134"; break;
                case "950": r = "136"; break;

                case "1253": r = "161"; break;
                case "1254": r = "162"; break;
                case "1258": r = "163"; break;
                case "1255": r = "177"; break;
                case "1256": r = "178"; break;
                case "1257": r = "186"; break;
                case "1251": r = "204"; break;

                case "874": r = "222"; break;
                case "1250": r = "238"; break;

                case "437": r = "254"; break;
                case "850": r = "255"; break;
            }
            return r;
        }

        #endregion

        #region Extension Methods
        /// <summary>
        /// Confirmed, Rejected and Waiting map to JobState_Accepted, JobState_Rejected and
        /// JobState_Waiting. Every other state becomes JobState_NotAllocated.
        /// </summary>
        public static long ToDBStates(this Common.WorkStates state)
        {
            return state == WorkStates.Confirmed ? JobState_Accepted : state == WorkStates.Rejected ? JobState_Rejected : state == Common.WorkStates.Waiting ? JobState_Waiting : JobState_NotAllocated;
        } 
        #endregion
    }
}
