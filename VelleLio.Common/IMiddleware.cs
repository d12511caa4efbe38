/*
 * Declares IMiddleware, one contract through which callers reach editor, project,
 * translation-memory, terminology, invoicing, reporting, calendar, messaging, team, user and
 * project-file operations. Results come back either as DataTable/DataSet objects or as typed
 * collections and entities. Every member takes a long user id as its first argument, so the
 * caller's identity travels with each call. Several groups only work as ordered sequences: a Start
 * method yields a cache id and length that the Cache members read block by block and then release;
 * an upload opens a token, writes chunks under it, and then commits or cancels; QA reports and
 * project analysis are started and later polled. Many operations also have overloads that add one
 * trailing option to a shorter signature.
 */
using System;
using System.Linq;
using System.Data;
using System.Collections.Generic;

namespace VelleLio.Common
{
    /// <summary>
    /// Members are grouped by region and by short comments. Implementations must supply every
    /// overload listed, because an interface cannot give default bodies here.
    /// </summary>
    public interface IMiddleware
    {
        /// <summary>
        /// Takes the same arguments as SegmentProposals, except that a package id and node replace
        /// the segment and project ids. It returns one DataTable instead of a DataSet. sortSeq is
        /// passed through as raw bytes.
        /// </summary>
        DataTable getProposalsForPackage(long userId, long packId, long pNode, int propNum, int rankTreshold, byte[] sortSeq, long srcDomain, bool includeSelfTranslation);
        DataTable getDayLog(long userId, DateTime dFrom, DateTime dTo);
        /// <summary>
        /// The member list and the start/end pair together define which calendars are checked. An
        /// empty list gives the implementation nothing to check, and the signature puts no order on
        /// the two dates.
        /// </summary>
        DataTable CheckMembersCalendars(long userId, List<long> members, DateTime dStart, DateTime dEnd);
        /// <summary>
        /// Returns void, so an implementation can report failure to the caller only by throwing.
        /// </summary>
        void ProjectCreateInvoices_AdminOnly(long userId, long projectId);

        /// <summary>
        /// Reads one slice of a string held under cacheId. For example, a caller walking a reported
        /// length of 25000 in blocks of 10000 would ask for starts 0, 10000 and 20000, with the
        /// last length 5000 so it stays inside the reported length. Offsets and lengths are int, so
        /// anything fetched this way is limited to int range.
        /// </summary>
        string CacheStringPart(long userId, string cacheId, int blockStart, int blockLength);
        /// <summary>
        /// Releases the cached item once the caller has finished reading parts of it. The bool
        /// result reports whether the removal succeeded.
        /// </summary>
        bool CacheRemove(long userId, string cacheId);
        /// <summary>
        /// Byte counterpart of CacheStringPart, using the same cacheId and block arguments.
        /// </summary>
        byte[] CacheBytePart(long userId, string cacheId, int blockStart, int blockLength);
        
        /// <summary>
        /// Returns the User directly and reports the update flag and pass count through out
        /// parameters. It has no session id and no separate error value.
        /// </summary>
        User Authenticate(long userId, string login, string passwordHash, string appVersion, out bool needsUpdate, out int passCount);
        /// <summary>
        /// Unlike Authenticate, the result is a UserLoginError, and the User moves to an out
        /// parameter. It also returns a session id, so a caller reads the error value before using
        /// user or sessionId.
        /// </summary>
        UserLoginError Authenticate2(long userId, string login, string passwordHash, string appVersion, out User user, out bool needsUpdate, out int passCount, out string sessionId);
        /// <summary>
        /// Returns the options as a DataSet for the given application version.
        /// </summary>
        DataSet ApplicationOptions(long userID, string appVersion);
        /// <summary>
        /// The save path accepts a single DataTable, while ApplicationOptions returns a whole
        /// DataSet, so callers pick out the table to send back.
        /// </summary>
        bool ApplicationOptionsSave(long userID, DataTable dtOptions, string appVersion);
        /// <summary>
        /// Delivers the whole update in one buffer. The out length and fileName come with it, and
        /// the bool reports success.
        /// </summary>
        bool ApplicationUpdate(long userID, out byte[] buffer, out int length, out string fileName);
        /// <summary>
        /// Same output shape as ApplicationUpdate, but the package is selected by the Version
        /// passed in.
        /// </summary>
        bool getUpdateByVersion(long userId, Version ver, out byte[] buffer, out int length, out string fileName);
        /// <summary>
        /// Returns one part of the update for a version, starting at start and spanning partLength.
        /// Offsets are long, but each part's size comes back as an int length.
        /// </summary>
        bool ApplicationUpdateByVersionPartial(long userId, Version ver, out byte[] buffer, out int length, out string fileName, long start, long partLength);
        /// <summary>
        /// Returns the total size as a long, so a caller can plan the start and partLength values
        /// for ApplicationUpdateByVersionPartial before fetching.
        /// </summary>
        long ApplicationUpdateSize(long userId, Version ver);

        // matching ranges
        ProjectAnalysisRangeCollection MatchingRangesDefault(long userId, long clientId);
        /// <summary>
        /// Takes back the collection type that MatchingRangesDefault returns, so a caller can edit
        /// and resubmit it.
        /// </summary>
        bool MatchingRangesDefaultSave(long userId, ProjectAnalysisRangeCollection matchingRanges);
        
        // dictionaries
        DataTable SystemDictionaries(long userId);
        /// <summary>
        /// The dictionary is named by file name here, while SystemDictionaryUpdate takes a numeric
        /// id.
        /// </summary>
        string SystemDictionaryLicense(long userId, string dictFilename);
        /// <summary>
        /// Returns two buffers, each paired with its own int length out parameter, so each buffer
        /// is read with its own length rather than one shared size.
        /// </summary>
        bool SystemDictionaryUpdate(long userId, long dictId, out byte[] affBuffer, out int affLength, out byte[] dicBuffer, out int dicLength);
        
        // editor
        bool SystemStartPack(long userId, out DataSet dsAppGeneral, out DataSet dsTables);
        /// <summary>
        /// This overload returns everything as one DataSet and has no separate success flag.
        /// </summary>
        DataSet SystemStartPack(long userId);

        DataTable SystemLanguages(long userID);
        DataTable SystemDomains(long userID);
        DataTable SystemCurrencies(long userID);
        /// <summary>
        /// Lists code pages for one language id; the other lookup members above take only the user
        /// id.
        /// </summary>
        DataTable GetCodePagesForLang(long userId, long langId);

        /// <summary>
        /// Takes both the package and the project id, and returns the segments as a DataSet.
        /// </summary>
        DataSet PackageSegments(long userId, long packageId, long projectId);
        /// <summary>
        /// The caller passes a long targetsHash, and the result is the table of segments that
        /// differ from it.
        /// </summary>
        DataTable PackageSegmentsDifference(long userId, long packageId, long targetsHash);
        /// <summary>
        /// Proposals for the whole package, limited by propNumber and rankTreshold.
        /// </summary>
        ProposalCollection PackageProposals(long userId, long packageId, int propNumber, int rankTreshold);
        /// <summary>
        /// Single-segment counterpart of PackageProposals; it also needs the project id.
        /// </summary>
        ProposalCollection SegmentProposalsUpdate(long userId, long segmentId, long projectId, int propNumber, int rankTreshold);
        /// <summary>
        /// Terminology proposals for a package, filtered by target language.
        /// </summary>
        TerminologyProposalCollection PackageTerminologyProposals(long userId, long packageId, long targetLanguage);
        /// <summary>
        /// Single-segment form of the terminology lookup; it needs no language or project argument.
        /// </summary>
        TerminologyProposalCollection SegmentTerminologyProposalsUpdate(long userId, long segmentId);
        DataTable getTerminologyProposals(long userId, long segId, long trgLangId);
        DataTable getRepetitionInstances(long userId, long segId);
        /// <summary>
        /// The ctxs array and baseCtx identify the contexts involved, and the all flag widens the
        /// save. A caller must build the array before the call, and an empty array leaves only
        /// baseCtx and all to decide the scope.
        /// </summary>
        bool saveRepetitionInContext(long userId, long srcId, string trgText, long tState, bool nonEqt, long[] ctxs, long baseCtx, bool all);
        /// <summary>
        /// Saves a batch of segments passed as one DataTable rather than one call per segment.
        /// </summary>
        bool saveSegmentGroup(long userID, DataTable segments);
        DataTable GetSegmentComments(long userId, long segmentId);
        DataTable GetTermsegComments(long userId, long segmentId);
        DataTable GetSegmentHistory(long userId, long segmentId);
        /// <summary>
        /// Returns the new comment's id as a long. Unlike the two following adders, it also carries
        /// package and project ids.
        /// </summary>
        long AddSegmentComment(long userId, long segmentId, string commentText, long packageId, long projectId);
        long AddTermsegComment(long userId, long segmentId, string commentText);
        long GlossarySegmentCommentAdd(long userId, long segmentId, string commentText);
        /// <summary>
        /// The full search form: a strict flag, a row limit, and switches for attached memories,
        /// glossary inclusion and translated-only results.
        /// </summary>
        ConcordanceSearchItemCollection ConcordanceSearch(long userId, string searchText, bool strict, long lang, long projectId, int rowCount, bool withinAttachedTMs, bool searchInGlossary, long targetLang, bool translatedOnly);
        /// <summary>
        /// Reduced form that takes only the text and a source/target language pair.
        /// </summary>
        ConcordanceSearchItemCollection ConcordanceSearch(long userId, string searchText, long sourceLanguage, long targetLanguage);
        DataTable SearchText(long userId, string searchText, long projectId, bool searchSource, bool caseSensitive, bool ownSegmentsOnly);
        DataSet SegmentProposals(long userId, long seg, long projectId, int propNum, int rankTreshold, byte[] sortSeq, long srcDomain, bool includeSelfTranslation);
        /// <summary>
        /// Joins two segments, identified by id, with the given separator string, and returns the
        /// single resulting Segment.
        /// </summary>
        Segment SegmentMerge(long userId, long seg1Id, long seg2Id, long projectFileId, string separator);
        /// <summary>
        /// Splits at an int character position and returns the pieces as an array.
        /// </summary>
        Segment[] SegmentSplit(long userId, long segId, int splitPosition, long projectFileId);
        /// <summary>
        /// Same as the shorter overload, plus a saveTranslation flag.
        /// </summary>
        Segment[] SegmentSplit(long userId, long segId, int splitPosition, long projectFileId, bool saveTranslation);
        bool ProjectWorkFinishedNotify(long userId, long projectId);

        // glossary
        DataSet GlossaryPackage(long userId, long termbaseId, long projectId);
        bool GlossarySegmentSave(long userId, DataTable segments);
        /// <summary>
        /// lastExistingId is sent with the new strings, and the result comes back as a DataSet
        /// instead of a bool.
        /// </summary>
        DataSet GlossarySegmentAdd(long userId, List<string> segs, long projectId, long termbaseId, long lastExistingId);
        bool GlossarySegmentDelete(long userId, List<long> segIds);
        bool GlossarySegmentAddByTranslator(long userId, string sourceText, string targetText, long projectId, long glossaryPackageId);
        bool GlossaryMoveToRepository(long userId, long nodeId, long termbaseId, bool setAsDefault, bool setAsPublic);
        /// <summary>
        /// Imports a DataTable of terms for one source/target language pair into a termbase, tied
        /// to a client and a project.
        /// </summary>
        bool GlossaryImport(long userId, long clientId, DataTable dtTerms, long srcLang, long trgLang, long termbaseId, long projectId);

        #region Projects
        /// <summary>
        /// The ProjectCreate overloads differ in two ways. This one has no state argument and takes
        /// settings as a DataTable; the second takes typed ProjectSettings with a state; the third
        /// takes a DataTable with a state. Each one returns the created memory through an out
        /// parameter.
        /// </summary>
        Project ProjectCreate(long userId, string name, long domain, long sourceLanguage, long targetLanguage, DateTime startUtc, DateTime endUtc, DataTable dtSettings, long clientId, long? myClientId, bool freelance, string referenceNumber, string additionalInformation, out TranslationMemory translationMemory);
        Project ProjectCreate(long userId, string name, long domain, long sourceLanguage, long targetLanguage, DateTime startUtc, DateTime endUtc, ProjectSettings settings, long clientId, long? myClientId, bool freelance, ProjectStates state, string referenceNumber, string additionalInformation, out TranslationMemory translationMemory);
        Project ProjectCreate(long userId, string name, long domain, long sourceLanguage, long targetLanguage, DateTime startUtc, DateTime endUtc, DataTable dtSettings, long clientId, long? myClientId, bool freelance, ProjectStates state, string referenceNumber, string additionalInformation, out TranslationMemory translationMemory);
        bool ProjectDelete(long userID, long projectID);
        DataTable GetProjectQueries(long userId, long clientId);

        Project Project(long userId, long projectId);
        /// <summary>
        /// The result is a nullable bool, so there is a third outcome besides granted and refused,
        /// and callers must handle a null value.
        /// </summary>
        bool? ProjectAuthorizeAccess(long userId, long projectId);

        ProjectCollection ProjectList(long userId);
        ProjectCollection ProjectList(long userId, long projectStatus);

        // project archive
        ProjectCollection ProjectArchiveList(long userId, List<long> projectNumbers, Dictionary<long, long> numberRanges, string projectName, string referenceNumber, long? myClientId, DateTime? dateFrom, DateTime? dateTo, List<long> srcLangs, List<long> trgLangs);
        /// <summary>
        /// Adds includeManagedProjects to the otherwise identical archive query.
        /// </summary>
        ProjectCollection ProjectArchiveList(long userId, List<long> projectNumbers, Dictionary<long, long> numberRanges, string projectName, string referenceNumber, long? myClientId, DateTime? dateFrom, DateTime? dateTo, List<long> srcLangs, List<long> trgLangs, bool includeManagedProjects);
        
        ProjectCollection UserProjectList(long userId);
        /// <summary>
        /// Sets a project block; sustain is the only option.
        /// </summary>
        bool ProjectBlockSet(long userId, long projectId, bool sustain);

        ProjectDetails ProjectDetails(long userId, long projectId);
        /// <summary>
        /// Starts a project-details fetch that hands back a cacheId and int length for the Cache
        /// block readers. The caller should finish with CacheRemove.
        /// </summary>
        bool ProjectDetailsStart(long userId, long projectId, out string cacheId, out int cacheLength);
        /// <summary>
        /// Same start step, but it also reports who has the project open and since when. All three
        /// are nullable, so they can be empty when no one has it open.
        /// </summary>
        bool ProjectDetailsStart(long userId, long projectId, out string cacheId, out int cacheLength, out long? openerId, out string openerName, out DateTime? openDateUtc);
        /// <summary>
        /// Saves the details together with a sequence of document files in one call.
        /// </summary>
        bool ProjectDetailsSave(long userId, ProjectDetails project, IEnumerable<ProjectDocumentFile> projectDocuments);

        ProjectCollection ProjectGitHubList(long userId, long gitHubProjectId);

        /// <summary>
        /// Returns the new folder id, or null when none was produced.
        /// </summary>
        long? ProjectCustomFolderCreate(long userId, long projectId, string folderName);

        TranslationMemoryCollection TranslationMemories(long userId, long firmId);
        /// <summary>
        /// Adds includeProjectTMs to the two-argument listing.
        /// </summary>
        TranslationMemoryCollection TranslationMemories(long userId, long firmId, bool includeProjectTMs);
        /// <summary>
        /// The kick-off data is passed as one string, xmlKickOff.
        /// </summary>
        bool ProjectKickOff(long userId, long clientId, long projectId, string xmlKickOff);
        /// <summary>
        /// Moves many projects to a new project manager at once through the id array.
        /// </summary>
        bool ProjectChangePM(long userId, long newPMId, long[] projectIds);
        string ProjectTermbaseExportCsv(long userId, long projectId, string sourceHeader, string targetHeader);
        bool ProjectTermbaseRecompile(long userId, long projectNodeId);

        /// <summary>
        /// Takes the new state as a raw long, while ProjectCreate uses the ProjectStates type.
        /// </summary>
        bool ProjectStateChange(long userId, long projectId, long newState);
        SegmentCollection ProjectFileSegments(long userId, long fileId);
        /// <summary>
        /// Pages are chosen by an int start and end segment. Use ProjectFileSegmentsCount to learn
        /// the upper bound before paging.
        /// </summary>
        DataTable ProjectFileSegmentsPage(long userID, long fileID, int startSeg, int endSeg);
        int ProjectFileSegmentsCount(long userID, long fileID);
        DataTable ProjectMemberCandidates(long userId, long clientId, long srcLang, long trgLang);
        /// <summary>
        /// Replaces oldUserId with newUserId on one purchase order at the given rate and task. It
        /// carries separate title and text messages for the outgoing and the incoming user.
        /// </summary>
        bool ProjectMemberChange(long userId, long projectId, long purchaseOrderId, long oldUserId, long newUserId, double rate, ProjectWorkTasks task, string msgOldUser, string msgTitleOldUser, string msgNewUser, string msgTitleNewUser);

        /// <summary>
        /// When the grab fails, alreadyGrabbedBy and date describe the existing holder. Both outs
        /// are always assigned, so a caller should read them only after checking the bool.
        /// </summary>
        bool ProjectGrab(long userId, long projectId, out string alreadyGrabbedBy, out DateTime date);
        /// <summary>
        /// The termbase and memory ids are optional; termMergeOptions sets how terminology is
        /// merged.
        /// </summary>
        bool ProjectSetAsCompleted(long userId, long projectId, long? termbaseId, TerminologyRepositoryMergeOptions termMergeOptions, long? tmId);
        /// <summary>
        /// Nullable result, so an unknown outcome stays distinct from false.
        /// </summary>
        bool? ProjectWasCompleted(long userId, long projectId);

        /// <summary>
        /// All bounds except the client id are optional: the id range, the client name and the
        /// dates.
        /// </summary>
        ProjectCollection FindProjects(long userId, long clientId, long? firstId, long? lastId, string clientName, DateTime? startDate, DateTime? endDate);
        ProjectCollection FindProjectsByFile(long userId, string searchPhrase);

        /// <summary>
        /// Applies one flag to many projects; ProjectFlagRemove takes ids only and no flag value.
        /// </summary>
        bool ProjectFlagSet(long userId, List<long> projectIds, long flag);
        bool ProjectFlagRemove(long userId, List<long> projectIds);

        ProjectDetails ProjectFastTeamCreate(long userId, long agencyId, long teamId, string name, long domain, long sourceLanguage, long targetLanguage, string text, string additionalInformation);
        /// <summary>
        /// Reports through assigned whether accepting the message led to an assignment, separately
        /// from the call's own success.
        /// </summary>
        bool ProjectFastAccept(long userId, long messageId, out bool assigned);
        
        #endregion

        #region Invoices
        /// <summary>
        /// Generates specifications for a from/to date window.
        /// </summary>
        bool GenerateInvoiceSpecifications(long userId, DateTime from, DateTime to);
        DataTable GetSalesOrders(long userId);
        DataTable GetPurchaseOrders(long userId);
        DataTable GetPurchaseOrderVendorDetails(long userId, long vendorId);
        DataTable GetPurchaseOrderLeaderDetails(long userId, long leaderId);
        /// <summary>
        /// Returns a DataSet for one purchase order, while the list calls before it return single
        /// tables.
        /// </summary>
        DataSet GetPurchaseOrderDetails(long userId, long purchaseOrderId);
        DataTable GetSalesInvoices(long userId);
        DataTable GetPurchaseInvoices(long userId);
        /// <summary>
        /// An invoice is identified by its issuer and its own id together.
        /// </summary>
        DataSet GetInvoiceDetails(long userId, long issuerId, long invoiceId);
        bool InvoiceCommentSet(long userId, List<long> invoiceIds, string comment);

        /// <summary>
        /// Typed counterparts of the DataTable order and invoice lists above.
        /// </summary>
        PurchaseOrderCollection OrdersPurchase(long userId);
        PurchaseOrderCollection OrdersSales(long userId);
        PurchaseOrderDetails OrderDetails(long userId, long purchaseOrderId);

        InvoiceCollection InvoicesPurchase(long userId);
        InvoiceCollection InvoicesSales(long userId);
        InvoiceDetails InvoiceDetails(long userId, long invoiceId);

        InvoiceSpecificationCollection InvoiceSpecificationsSales(long userId);
        InvoiceSpecificationCollection InvoiceSpecificationsPurchase(long userId);
        InvoiceSpecificationDetails InvoiceSpecificationDetails(long userId, long invoiceSpecificationId);

        /// <summary>
        /// A single method sets and clears the lock through lockInvoice.
        /// </summary>
        bool InvoiceSetLock(long userId, long invoiceId, bool lockInvoice);
        bool InvoiceSpecificationAccept(long userId, List<long> toAccept);
        bool InvoiceSpecificationSetAsPaid(long userId, List<long> toSet);
        bool InvoiceSpecificationCommentSet(long userId, List<long> specIds, string comment);
        /// <summary>
        /// The flag is nullable here, unlike ProjectFlagSet, so a null can be passed.
        /// </summary>
        bool InvoiceSpecificationFlagSet(long userId, List<long> invoiceSpecification, long? flag);
        #endregion

        #region QA and Reports
        /// <summary>
        /// Builds the QA report in one call and returns it as a string.
        /// </summary>
        string GetQAReport(long userId, long projectId, bool warnings, bool consistency, bool terminology, bool terminologyGlossaryOnly);
        string GetQAPackageReport(long userId, long checkedPackageId, long projectId, bool withWarnings, bool withConsistency, bool withTerminology, bool terminologyGlossaryOnly);
        /// <summary>
        /// Starts a QA run and returns a key; pass that key to CheckQAReport.
        /// </summary>
        string StartQAReport(long userId, long projectId, bool withWarnings, bool withConsistency, bool withTerminology, bool terminologyGlossaryOnly);
        /// <summary>
        /// Polls a started run. The nullable result allows three states, and report is filled
        /// through the out parameter, so callers read report according to the returned value.
        /// </summary>
        bool? CheckQAReport(long userId, string reportKey, out string report);
        string getPackageHistory(long userId, long packageId);
        string getProjectTranslationHistory(long userId, long projectId);
        string getPackageComments(long userId, long packageId);
        string getProjectComments(long userId, long projectId);

        string GetProjectHoldOnReport(long userid, long projectId);
        string GetProofreadingEffort(long userId, long projectId);

        /// <summary>
        /// Every bound is nullable, so the report can be limited by dates, by a project-number
        /// range, by both, or by neither.
        /// </summary>
        WorkInProgressItemCollection WorkInProgressReport(long userId, DateTime? dateForm, DateTime? dateTo, long? projectFrom, long? projectTo);
        WordcountsItemCollection WordcountsMeReport(long userId, DateTime dateFrom, DateTime dateTo);
        WordcountsItemCollection WordcountsTeamReport(long userId, DateTime dateFrom, DateTime dateTo);
        /// <summary>
        /// The Brief variants below take the same arguments as their full forms. Amounts use the
        /// given currency id, and includeOffers adds offers.
        /// </summary>
        ProjectReportItemCollection OrdersReport(long userId, DateTime dateFrom, DateTime dateTo, long currencyId, bool includeOffers);
        ProjectReportItemCollection OrdersReportBrief(long userId, DateTime dateFrom, DateTime dateTo, long currencyId, bool includeOffers);
        ProjectReportItemCollection ProjectManagerReport(long userId, DateTime dateFrom, DateTime dateTo, long CurrencyId);
        ProjectReportItemCollection ProjectManagerReportBrief(long userId, DateTime dateFrom, DateTime dateTo, long CurrencyId);
        /// <summary>
        /// Like WorkInProgressReport, it accepts optional date and project ranges, and it also
        /// requires a currency.
        /// </summary>
        ProjectReportItemCollection ProfitabilityReport(long userId, DateTime? dateFrom, DateTime? dateTo, long? projectFrom, long? projectTo, long CurrencyId);
        
        TranslatorCostCollection TransaltorCostReport(long userId, DateTime dateFrom, DateTime dateTo, long CurrencyId);
        LangReportItemCollection LanguageReport(long userId, DateTime dateFrom, DateTime dateTo, long currencyId);
        #endregion

        #region Translation Memories
        /// <summary>
        /// This overload takes and returns a TranslationMemory object; the overload below takes
        /// loose fields and returns a long id.
        /// </summary>
        TranslationMemory TranslationMemoryCreate(long userId, TranslationMemory tm);
        bool TranslationMemoryUpdate(long userId, TranslationMemory tm);
        /// <summary>
        /// removed reports, separately from success, whether the old owner was taken off.
        /// </summary>
        bool TranslationMemoryOwnerChange(long userId, long tmId, long newUserId, out bool removed);
        DataTable TranslationMemorySharingList(long userId, long tmid);
        /// <summary>
        /// Takes the full sharing table in the shape returned by TranslationMemorySharingList.
        /// </summary>
        bool TranslationMemeorySharingSet(long userId, long tmId, DataTable dt);
        DataTable TranslationMemoryProperties(long userId, long tmId);
        List<long> TranslationMemoryLanguages(long userId, long tmId);
        /// <summary>
        /// Languages are given as an array of ids; the new memory's id is returned.
        /// </summary>
        long TranslationMemoryCreate(long userID, string name, string info, bool accessPublic, long stateID, long clientID, long domainID, long[] langs);

        bool TranslationMemoryDelete(long userId, long tmId);
        bool TranslationMemorySegmentAdd(long userId, long tmId, DataTable dtSegments, long clientId);
        /// <summary>
        /// Paged reading by an int start and end segment. The overload adds a language pair and a
        /// strictLang switch.
        /// </summary>
        DataTable TranslationMemorySegmentsPage(long userID, long tmId, int startSeg, int endSeg);
        DataTable TranslationMemorySegmentsPage(long userID, long tmId, int startSeg, int endSeg, long sourceLang, long targetLang, bool strictLang);
        /// <summary>
        /// The count overloads match the page filters: no language, a single language, or a pair
        /// with strictLangs.
        /// </summary>
        int TranslationMemorySegmentsCount(long userID, long tmId);
        int TranslationMemorySegmentsCount(long userID, long tmId, long lang);
        int TranslationMemorySegmentsCount(long userId, long tmId, long srcLang, long trgLang, bool strictLangs);
        int TranslationMemoryExportCount(long userId, long tmId, long srcLang, long trgLang);
        /// <summary>
        /// Reports the source and target counts separately through out ints.
        /// </summary>
        bool TranslationMemoryExportLangCount(long userId, long tmId, long srcLang, out int sourceSegmentsCount, out int targetSegmentsCount);

        /// <summary>
        /// Export is read in blocks, like the page methods. The count methods above give the bounds
        /// to iterate to.
        /// </summary>
        DataTable TranslationMemoryExportBlock(long userID, long tmId, int startSeg, int endSeg, long langSrc, long langTrg);
        DataTable TranslationMemoryExportSourceBlock(long userId, long tmId, int startSeg, int endSeg, long langSrc);
        DataTable TranslationMemoryExportTargetBlock(long userId, long tmId, int startSeg, int endSeg, long langSrc);

        DataTable TranslationMemoryProjectInvolvment(long userId, long tmId);
        bool TranslationMemoryMerge(long userId, long srcTmId, long dstTmId);
        bool TranslationMemoryExtractTerminology(long userId, long clientId, long tmId, long srcLang, long trgLang, string messageContent, string messageTitle);
        /// <summary>
        /// Reports the outcome as a TMCopyErrors value instead of a bool.
        /// </summary>
        TMCopyErrors TranslationMemoryCopy(long userId, long clientId, long tmId, string tmName, bool copyHistory, bool copyComments);
        #endregion

        #region Terminology Repository
        TerminologyRepositoryCollection TerminologyRepositories(long userId);
        /// <summary>
        /// Same start-then-read-cache pattern as ProjectDetailsStart, here for a repository.
        /// </summary>
        bool TerminologyRepositoryDetailsStart(long userId, long repositoryId, out string cacheId, out int cacheLength);
        TerminologyRepositoryDetails TerminologyRepositoryDetails(long userId, long repositoryId);
        /// <summary>
        /// Merges one concept into another within a repository and returns the resulting concept.
        /// </summary>
        TerminologyConcept TerminologyRepositoryConceptMerge(long userId, long repositoryId, long sourceConceptId, long targetConceptId);
        TerminologyConcept TerminologyRepositoryConceptSave(long userId, long repositoryId, TerminologyConcept concept);
        bool TerminologyRepositoryConceptUpdateSimple(long userId, long repositoryId, TerminologyConcept concept);
        /// <summary>
        /// The thumbnail and the full picture are sent together; they are read back through
        /// separate members.
        /// </summary>
        bool TerminologyRepositoryPictureSet(long userId, long repositoryId, long conceptId, Byte[] thumbnail, Byte[] picture);
        Byte[] TerminologyRepositoryPicture(long userId, long repositoryId, long conceptId);
        Byte[] TerminologyRepositoryThumbnail(long userId, long repositoryId, long conceptId);
        TerminologyTerm TerminologyRepositoryTermSave(long userId, long repositoryId, TerminologyTerm term);
        bool TerminologyRepositoryConceptDelete(long userId, long repositoryId, long conceptId);
        bool TerminologyRepositoryConceptsDelete(long userId, long repositoryId, List<long> conceptIds);
        bool TerminologyRepositoryTermDelete(long userId, long repositoryId, long termId);
        /// <summary>
        /// The term state setters return the updated term, so callers can refresh their copy
        /// without fetching it again.
        /// </summary>
        TerminologyTerm TerminologyRepositoryTermSetDefault(long userId, long repositoryId, long termId);
        TerminologyTerm TerminologyRepositoryTermApprove(long userId, long repositoryId, long termId);
        TerminologyTerm TerminologyRepositoryTermProhibit(long userId, long repositoryId, long termId, bool prohibited);
        /// <summary>
        /// Merges across repositories; conflicts sets how clashes are resolved.
        /// </summary>
        bool TerminologyRepositoryMerge(long userId, long sourceRepoId, long targetRepoId, TerminologyImportConflictsResolving conflicts, bool setTargetAsDefault);
        /// <summary>
        /// The CSV and TBX imports share one signature and differ only in name.
        /// </summary>
        bool TerminologyRepositoryImportCsv(long userId, long clientId, DataTable dtTerms, long repositoryId, long domainId, bool accessPublic, bool setTermAsDefault, string customDescription, string customNotes, TerminologyImportConflictsResolving conflictResolving);
        bool TerminologyRepositoryImportTbx(long userId, long clientId, DataTable dtTerms, long repositoryId, long domainId, bool accessPublic, bool setTermAsDefault, string customDescription, string customNotes, TerminologyImportConflictsResolving conflictResolving);
        #endregion

        #region Termbases
        DataTable GetTermbases(long userId);
        TerminologyRepository TermbaseCreate(long userId, long ownerId, long administratorId, long domainId, string name);
        bool TermbaseUpdate(long userId, long termbaseId, long ownerId, long administratorId, long domainId, string name);
        /// <summary>
        /// Returns an int instead of a bool; overwrite controls how existing target data is
        /// treated.
        /// </summary>
        int TermbaseMerge(long userId, long srcTermbaseId, long trgTermbaseId, bool overwrite);
        bool TermbaseDelete(long userId, long termbaseId);
        List<long> TermbaseLangList(long userId, long termbaseId);
        /// <summary>
        /// Pages by row range with an optional search phrase.
        /// </summary>
        DataSet TermbasePage(long userId, long termbaseId, long langSrc, int rowStart, int rowEnd, string searchPhrase);
        /// <summary>
        /// Returns the page list for a page size, to drive TermbasePage.
        /// </summary>
        DataTable TermbasePagesList(long userId, long termbaseId, long langSrc, int pageSize, string searchPhrase);
        /// <summary>
        /// The export starts produce a cacheId and contentLength for reading through the Cache
        /// members. One CSV overload exports a language pair with headers; the other exports a list
        /// of languages.
        /// </summary>
        bool TermbaseExportTbxStart(long userId, long termbaseId, out string cacheId, out int contentLength);
        bool TermbaseExportCsvStart(long userId, long termbaseId, long srcLang, long trgLang, string srcHeader, string trgHeader, out string cacheId, out int contentLength);
        bool TermbaseExportCsvStart(long userId, long termbaseId, List<long> exportLanguages, out string cacheId, out int contentLength);
        TermbaseCopyErrors TermbaseCopy(long userId, long clientId, long termbaseId, string termbaseName);
        bool TermbaseOwnerChange(long userId, long termbaseId, long newUserId, out bool removed);
        DataTable TermbaseSharingList(long userId, long termbaseId);
        bool TermbaseSharingSet(long userId, long termbaseId, DataTable dt);
        DataTable TermbaseProjectInvolvement(long userId, long termbaseId);
        #endregion

        #region Calendar
        DataTable TermInfo(long userId, long tid); 

        DataTable getCalendar(long userId, DateTime dStart, DateTime dEnd);
        /// <summary>
        /// Returns the new item's id, or null.
        /// </summary>
        long? addCalendarItem(long userId, long itemType, DateTime dStart, DateTime dEnd, string itemName, string itemDescription);
        bool updateCalendarItem(long userId, long itemId, long itemType, DateTime dStart, DateTime dEnd, string itemName, string itemDescription);
        bool deleteCalendarItem(long userId, long itemId);

        DirectClientTaskCollection UserTasks(long userId);
        bool UserTaskComplete(long userId, long taskId);
        #endregion

        #region Wordcounts
        /// <summary>
        /// Each list element is one DateTime array; the signature does not fix how many dates an
        /// element holds.
        /// </summary>
        DataSet getWordcounts(long userId, List<DateTime[]> ranges);
		DataSet getWordcountsLeader(long userId, List<DateTime[]> ranges);
        #endregion

        #region Direct Clients
        /// <summary>
        /// A null clientId is allowed in the save; the returned DirectClient carries the saved
        /// data.
        /// </summary>
        DirectClient DirectClientSave(long userId, long? clientId, string firmname, string taxNumber, string country, string state, string city, string street, string zipCode, string person, string email, string phone1, string phone2, string fax, string title, long? masterTM, long? masterRepo, string systemClientEmail, long status, long managerId, bool taxReverseCharge);
        /// <summary>
        /// The client comes back through an out parameter, with the bool as the success flag.
        /// </summary>
        bool DirectClientForSystemClient(long userId, long systemClientId, out DirectClient directClient);
        DataTable getMyClientList(long userId, long clientId);
        DirectClientCollection DirectClientsTasksNotes(long userId);
        DirectClient DirectClient(long userId, long directClientId);
        bool deleteMyClient(long userId, long clientId);
        DirectClientNote DirectClientNoteSave(long userId, long directClientId, DirectClientNote note);
        bool DirectClientNoteDelete(long userId, long noteId);
        DirectClientTask DirectClientTaskSave(long userId, long directClientId, DirectClientTask task);
        bool DirectClientTaskDelete(long userId, long task);
        DataTable getSystemClientList(long userId);
        #endregion

        #region Messages
        DataTable MessageInbox(long userId);
        DataTable MessageAttachmentsList(long userId, long messageId);
        string MessageAttachment(long userId, long attachmentId);
        bool MessageDelete(long userId, List<long> msgIds);
        /// <summary>
        /// Returns the content and five numeric fields through out parameters.
        /// </summary>
        bool MessageContent(long userId, long msgId, out string content, out long serv, out long cmd, out long key1, out long key2, out long key3);
        /// <summary>
        /// Takes back the same five numeric fields that MessageContent returns, plus the original
        /// message id and the receiver.
        /// </summary>
        bool MessageSystemResponse(long userId, long origMsgId, long receiverId, long srv, long cmd, long key1, long key2, long key3, string title, string text);
        
        Message MessageSend(long userId, List<long> receivers, string title, string text);
        #endregion

        #region Teams
        DataTable getTeamList(long userId, long clientId);
        DataTable getTeamListMember(long userId);
        DataTable getTeamMembers(long userId, long teamId);
        DataTable getCandidatesForTeamMembers(long userId);
        /// <summary>
        /// Applies the member table and carries three title/text message pairs, for adds, deletes
        /// and updates.
        /// </summary>
        bool updateTeamMembers(long userId, long teamId, DataTable dt, string msgAddTitle, string msgAddText, string msgDelTitle, string msgDelText, string msgUpdTitle, string msgUpdText);
        long? createNewTeam(long userId, long clientId, long domainId, string desc, long srcLang, long trgLang, DataTable members, string msgTitle, string msgText);
        /// <summary>
        /// Adds fastProjectTeam to the shorter overload; both return the new team id, or null.
        /// </summary>
        long? createNewTeam(long userId, long clientId, long domainId, string desc, long srcLang, long trgLang, DataTable members, string msgTitle, string msgText, bool fastProjectTeam);
        bool deleteTeam(long userId, List<long> teamIds);
        #endregion

        #region Users
        long? getUserByEmail(long userId, string email, out string memberName, out long userType);
        /// <summary>
        /// Extends getUserByEmail with phone and country outs; both return a nullable id.
        /// </summary>
        long? getUserByEmailDetails(long userId, string email, out string memberName, out long userType, out string phone, out string country);
        User GetUserByEmail(long userId, string email);
        /// <summary>
        /// Adds withPictures to the single-argument lookup.
        /// </summary>
        User GetUserByEmail(long userId, string email, bool withPictures);

        EditorUserDetails UserDetails(long userId, long requestedUser);
        bool UserPasswordChange(long userId, string login, string oldPass, string newPass);
        bool UserPersonalDataSave(long userId, User u, bool imageChanged);
        bool UserFirmDataSave(long userId, User u);
        bool UserProductivitySave(long userId, int prodTranslation, int prodReview);
        DataSet UserMarketing(long userId, long clientId);
        bool UserMarketingSave(long userId, long clientId, DataSet ds);
        /// <summary>
        /// Same inputs as UserMarketingSave, but it returns a DataSet instead of a bool.
        /// </summary>
        DataSet UserMarketingSave2(long userId, long clientId, DataSet ds);

        PriceListCollection PriceLists(long userId, long clientId);
        PriceListItem PricesForLanguagePair(long userId, long priceListOwner, long sourceLanguage, long targetLanguage);
        PriceListCollection PriceListSave(long userId, PriceListCollection forSave);

        EditorUserCollection CompanyEmployees(long userId, long clientId, bool includeSuperUser, bool includeProjectManagers, bool includeLinguists, bool includeInCountryReviewers);
        /// <summary>
        /// DataTable twin of CompanyEmployees with the same four role switches.
        /// </summary>
        DataTable CompanyEmployess(long userId, long clientId, bool includeSuperUser, bool includeProjectManagers, bool includeLinguists, bool includeInCountryReviewers);
        
        DataTable getAgencyEmployees(long userId, long clientId, bool excludeSuperUser, bool onlyProjectManagers);
        /// <summary>
        /// Every numeric filter is nullable. The rates come as from/to decimal pairs, and
        /// fieldsOfExpertise is a single string.
        /// </summary>
        DataTable UserFind(long userId, string firstName, string lastName, string clientName, long? country, long? motherLanguage, long? sourceLanguage, long? targetLanguage, long? currency, decimal? translationFrom, decimal? translationTo, decimal? reviewForm, decimal? reviewTo, decimal? terminologyFrom, decimal? terminologyTo, string fieldsOfExpertise);
        Subscription CompanySubscription(long userId);

        #endregion

        #region Project files
        ProjectStorage ProjectFiles(long userId, long projectId);
        ProjectStorage UserProjectFiles(long userId, long projectId);
        /// <summary>
        /// Filters by file type and an optional custom folder, and returns a list instead of
        /// ProjectStorage.
        /// </summary>
        List<ProjectFile> UserProjectFiles(long userId, long projectId, ProjectFileTypes type, long? customFolderId);

        /// <summary>
        /// Opens an upload and returns the string token used by the three following members. The
        /// order is initialize, write chunks, then commit or cancel.
        /// </summary>
        string ProjectFileInitializeTransfer(long userId, long projectId, string fileName, string path, long overwrites);
        /// <summary>
        /// Writes length bytes of chunk under the token; the array may be larger than length.
        /// </summary>
        bool ProjectFileWriteChunk(long userId, Byte[] chunk, int length, string token, long projectId);
        bool ProjectFileCommitUpload(long userId, long projectId, string token, ProjectUploadFile file);
        void ProjectFileCancelTransfer(long userId, long projectId, string token);
        bool ProjectCustomFolderDelete(long userId, long projectId, long folderId);
        bool ProjectCustomFolderAccess(long userId, long projectId, long folderId, IEnumerable<ProjectFolderUser> users);

        bool ProjectFileDelete(long userId, long projectId, ProjectFile[] filesToDelete);

        // analysis
        bool ProjectAnalysisInitialize(long userId, long clientId, long projectId);
        /// <summary>
        /// Polls analysis started by ProjectAnalysisInitialize. Once it is done, ProjectAnalysis
        /// returns the result.
        /// </summary>
        ProjectAnalysisProgress ProjectAnalysisCheckStatus(long userId, long projectId);
        ProjectAnalysis ProjectAnalysis(long userId, long projectId);
        bool ProjectFileTranslate(long userId, long projectId, long fileId);
        /// <summary>
        /// Rewrites a file using the single char given.
        /// </summary>
        bool ProjectFileRewrite(long userId, long projectId, long fileId, char rewritingChar);

        bool ProjectFileFilterChange(long userId, long projectId, IEnumerable<ProjectUploadFile> files);
        string ProjectFileXmlElements(long userId, long fileId);
        string ProjectFilesXmlElements(long userId, IEnumerable<long> fileIds);

        /// <summary>
        /// Copy and move take the same arguments: a source file with its document type, and an
        /// upload descriptor for the destination.
        /// </summary>
        bool ProjectFileCopy(long userId, long projectId, ProjectFile sourceFile, ProjectDocumentFileTypes sourceDocumentType, ProjectUploadFile destinationFile);
        bool ProjectFileMove(long userId, long projectId, ProjectFile sourceFile, ProjectDocumentFileTypes sourceDocumentType, ProjectUploadFile destinationFile);
        ProjectFileContent ProjectFileDownload(long userId, ProjectFile file, ProjectDocumentFileTypes documentType);
        ProjectFileContent ProjectFileDownloadXliff(long userId, long projectId, ProjectFile projectFile);
        List<ProjectFile> ProjectFolderFiles(long userId, long projectId, ProjectFolderType folderType, long? customFolder);
        /// <summary>
        /// Nullable result, so an undetermined answer stays distinct from false.
        /// </summary>
        bool? ProjectDeliveryFilesAny(long userId, long projectId);

        // project file pictures
        List<string> ProjectFilePictureFiles(long userId, long fileId);
        /// <summary>
        /// innerFile takes a name listed by ProjectFilePictureFiles for the same file id.
        /// </summary>
        byte[] ProjectFilePicture(long userId, long fileId, string innerFile);

        #endregion

        #region Translation Offers
        /// <summary>
        /// Returns the saved offer's id, or null.
        /// </summary>
        long? OfferSave(long userId, long projectId, Offer offer);
        OfferCollection ProjectOffers(long userId, long projectId);
        Offer ProjectOffer(long userId, long offerId);
        /// <summary>
        /// Sends the offer together with its PDF bytes and message text; forApproval switches the
        /// kind of send.
        /// </summary>
        Offer OfferSend(long userId, Offer offer, Byte[] offerPdf, string content, string title, bool forApproval);
        bool OfferAcceptReject(long userId, Offer offer, bool accept, string messageText, string messageTitle);
        #endregion

        #region Offer Templates
        OfferTemplateCollection OfferTemplates(long userId);
        OfferTemplateDetails OfferTemplateDetails(long userId, long templateId);
        OfferTemplate OfferTemplateCreate(long userId, OfferTemplateDetails template);
        bool OfferTemplateDelete(long userId, List<long> templateIds);
        OfferTemplate OfferTemplateUpdate(long userId, OfferTemplateDetails template);
        bool OfferTemplateSetAsDefault(long userId, long templateId);
        #endregion

        #region File filters
        long? FileFilterTemplateSave(long userId, ProjectFileFilter filter, string templateName, bool defaultTemplate);
        /// <summary>
        /// Passing a templateId lets the save target an existing template; the shorter overload has
        /// no id.
        /// </summary>
        long? FileFilterTemplateSave(long userId, ProjectFileFilter filter, string templateName, bool defaultTemplate, long? templateId);

        DataTable GetFileFilterTemplates(long userId, long clientId);
        string GetFileFilterTemplate(long userId, long templateId);

        bool FileFilterTemplateDelete(long userId, long[] ids);
        /// <summary>
        /// Returns a DataTable after changing the default, so callers get the new state back.
        /// </summary>
        DataTable FileFilterTemplateChangeDefault(long userId, long idDefaultTemplate, long filter, bool setDefault);
        ProjectFileFilter ProjectFileFilterGet(long userId, long fileId);
        #endregion

        #region Translator instructions
        DataTable GetInstructionsForUserProjects(long userId);
        string GetInstructionContent(long userId, long instructionId);
        ProjectInstruction ProjectInstructionContent(long userId, long instructionId);
        ProjectInstructionCollection ProjectInstructions(long userId, long projectId);
        bool DeleteInstructions(long userId, List<long> instructionIds);

        /// <summary>
        /// holdDistribution comes with the email title and text; the call returns the instruction
        /// id, or null.
        /// </summary>
        long? ProjectInstructionSave(long userId, long projectId, ProjectInstruction instruction, string emailTitle, string emailText, bool holdDistribution);
        #endregion

    }
}
