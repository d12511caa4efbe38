/*
 * Holds a snapshot of an archived project (its dates, client, files, translation memories and
 * termbases) and turns it into XML. Each class keeps its data in private fields set by a private
 * constructor, with no public accessors, so serialization is the only way the data leaves these
 * objects. ArchivedProject gathers the three kinds of child records in lists that start null. Each
 * list can be filled all at once or one item at a time, and ToXml then writes the whole object
 * graph through the data contract serializer.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace VelleLio.Common
{
	/// <summary>
	/// Used to store ArchivedPorjects
	/// </summary>
	/// 
	[Serializable]
	public class ArchivedProjectFile
	{
		long FileId;
		string OriginalFilename;
		string ServerFilename;
		string FilterName;
		long FileSize;
		DateTime ModificationDate;
		long PostprocessingStatus;
		bool Excluded;
		private ArchivedProjectFile(long fileId, string originalFilename, string serverFilename, string filterName, long fileSize, DateTime modificationDate, long preprocessingStatus, long postprocessingStatus, bool excluded)
		{
			this.FileId = fileId;
			this.OriginalFilename = originalFilename;
			this.ServerFilename = serverFilename;
			this.FilterName = filterName;
			this.FileSize = fileSize;
			this.ModificationDate = modificationDate;
			this.PostprocessingStatus = postprocessingStatus;
			this.Excluded = excluded;
		}
	}

	[Serializable]
	public class ArchivedProjectTranlsationMemory
	{
		long Id;
		string Name;
		int Penalty;
		string ClientName;
		long ClientId;
		private ArchivedProjectTranlsationMemory(long id, string name, int penalty, string clientName, long clientId)
		{
			this.Id = id;
			this.Name = name;
			this.Penalty = penalty;
			this.ClientName = clientName;
			this.ClientId = clientId;
		}
	}

	[Serializable]
	public class ArchivedProjectTermbase
	{
		long Id;
		string Name;
		private ArchivedProjectTermbase(long id, string name)
		{
			this.Id = id;
			this.Name = name;
		}
	}

	[Serializable]
	public class ArchivedProject
	{
		long ProjectId;
		long ProjectNodeId;
		DateTime StartDate;
		DateTime EndDate;
		DateTime CreationDate;
		long MyClientId;
		string MyClient;
		/// <summary>
		/// Null until AddFiles or AddFile runs; the translation memory and termbase lists behave
		/// the same way.
		/// </summary>
		List<ArchivedProjectFile> Files;
		List<ArchivedProjectTranlsationMemory> TranslationMemories;
		List<ArchivedProjectTermbase> Termbases;
		private ArchivedProject(long projectId, long projectNodeId, DateTime startDate, DateTime endDate, DateTime creationDate, long myClientId, string myClient)
		{
			this.ProjectId = projectId;
			this.ProjectNodeId = projectNodeId;
			this.StartDate = startDate;
			this.EndDate = endDate;
			this.CreationDate = creationDate;
			this.MyClientId = myClientId;
			this.MyClient = myClient;
		}
		/// <summary>
		/// Replaces any files added earlier with the caller's list object itself, so later changes
		/// the caller makes to that list show up in this project, and passing null empties the
		/// field again.
		/// </summary>
		public void AddFiles(List<ArchivedProjectFile> files)
		{
			this.Files = files;
		}
		/// <summary>
		/// Creates the list on first use, so single adds work both right after construction and
		/// after a wholesale call; duplicates are not checked.
		/// </summary>
		public void AddFile(ArchivedProjectFile file)
		{
			if (this.Files == null)
				this.Files = new List<ArchivedProjectFile>();
			this.Files.Add(file);
		}
		public void AddTranslationMemories(List<ArchivedProjectTranlsationMemory> translationMemories)
		{
			this.TranslationMemories = translationMemories;
		}
		public void AddTranslationMemory(ArchivedProjectTranlsationMemory translationMemory)
		{
			if (this.TranslationMemories == null)
				this.TranslationMemories = new List<ArchivedProjectTranlsationMemory>();
			this.TranslationMemories.Add(translationMemory);
		}
		public void AddTermbases(List<ArchivedProjectTermbase> termbases)
		{
			this.Termbases = termbases;
		}
		public void AddTermbase(ArchivedProjectTermbase termbase)
		{
			if (this.Termbases == null)
				this.Termbases = new List<ArchivedProjectTermbase>();
			this.Termbases.Add(termbase);
		}
		/// <summary>
		/// Serializes the whole project, including its lists, into an XML string. The data contract
		/// serializer writes the private fields of these serializable classes, which need no public
		/// constructor.
		/// </summary>
		public string ToXml()
		{
			System.Runtime.Serialization.DataContractSerializer xmlSerializer = new System.Runtime.Serialization.DataContractSerializer(typeof(ArchivedProject));
			StringWriter writer = new StringWriter();
			// Disposing the XmlWriter flushes its buffered output into the StringWriter, which has
			// to happen before ToString is read or the XML could come out cut short.
			using (System.Xml.XmlWriter xmlWriter = System.Xml.XmlWriter.Create(writer))
				xmlSerializer.WriteObject(xmlWriter, this);
			return writer.ToString();
		}
	}
}
