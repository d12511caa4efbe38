/*
 * Covers TranslationMemory and its project variants as loaded from data rows. It checks the
 * language and access lists a memory builds up, how row values set its type, source and role, and
 * how ProjectTranslationMemory and ProjectLinked layer project data over a memory. Memories()
 * builds a three-row table in which later rows override only a few columns of the first. Each test
 * reads the row it needs. Languages is a fixed lookup by id, shared by the tests.
 */
using System;
using System.Linq;
using Xunit;
using static VelleLio.Common.Tests.Rows;

namespace VelleLio.Common.Tests
{
    public class TranslationMemoryTests
    {
        static System.Data.DataTable Memories()
        {
            // Row 0 is the template the other rows build on. PID and MYCLIENT are given types
            // instead of values, and ProjectId is expected to be null.
            var table = Table("TMID", 1L, "NAME", "Main", "PID", typeof(long), "UID", 2L, "USERLNAME", "Novak", "USERFNAME", "Ana", "MODIFIED", DateTime.Now, "DOMAIN", 3L,
                "DOMAINNAME", "IT", "MERGEDTM", typeof(long), "MYCLIENT", typeof(long), "MYCLIENTNAME", "", "SEGCNT", 12, "TECHSTATE", 2L, "SRC", "O", "TMTYPE", 102L, "TMOWNER", 70L, "OWNERNAME", "Nord Agency");
            // Later rows change only the listed columns, so row 1 still carries the name Main from
            // row 0.
            Add(table, "TMID", 2L, "SRC", "G", "TMTYPE", 7L, "MYCLIENT", 5L, "PID", 8L);
            Add(table, "TMID", 3L, "SRC", "O", "TECHSTATE", 0L, "TMTYPE", 1L);
            return table;
        }

        /// <summary>
        /// Only these three ids are known, so 999 finds no match.
        /// </summary>
        static readonly SystemLanguageCollection Languages = new SystemLanguageCollection
        {
            new SystemLanguage { Id = 39, Code = "en" }, new SystemLanguage { Id = 53, Code = "de" }, new SystemLanguage { Id = 47, Code = "fr" }
        };

        [Fact]
        public void AMemoryDescribesItsLanguagesAndAccess()
        {
            var memory = new TranslationMemory(Memories().Rows[0]);

            memory.AddLanguage(39, Languages);
            // An id missing from Languages is skipped rather than added.
            memory.AddLanguage(999, Languages);
            Assert.Equal("en", memory.TranslationLanguages);
            memory.AddTargetLanguage(53, Languages);
            memory.AddTargetLanguage(47, Languages);
            // Languages from AddLanguage come before the arrow and targets after it, joined by
            // commas. A memory with no languages shows Empty.
            Assert.Equal("en ↔ de, fr", memory.TranslationLanguages);
            Assert.Equal("Empty", new TranslationMemory().TranslationLanguages);

            memory.AddFirmWithAccess("Acme");
            memory.AddFirmWithAccess("Beta");
            Assert.Equal("Acme, Beta", memory.FirmsWithAccess);

            var clients = new DirectClientCollection { new DirectClient { Id = 5, Name = "Zed", MasterTranslationMemory = 1 }, new DirectClient { Id = 6, Name = "Ace", MasterTranslationMemory = 1 },
                                                       new DirectClient { Id = 7, Name = "Other", MasterTranslationMemory = 2 } };
            // The call is made twice to check that repeating it adds no duplicates. Only clients
            // whose master memory is 1, this memory's id, are listed, once each and sorted by
            // name.
            memory.FindMasterForClient(clients);
            memory.FindMasterForClient(clients);
            Assert.Equal("Ace, Zed", memory.MasterForClientsStr);

            // Copy shares the Languages collection with the original rather than cloning it.
            TranslationMemory copy = memory.Copy();
            Assert.Equal("1 - Main", copy.ToString());
            Assert.Same(memory.Languages, copy.Languages);
            // The copying constructor keeps the owner firm from row 0.
            var copied = new TranslationMemory(memory);
            Assert.Equal(70L, copied.OwnerFirmId);
            Assert.Equal("Nord Agency", copied.OwnerFirmName);
        }

        [Fact]
        public void MemoryRowsSetTypeSourceAndRole()
        {
            var rows = Memories();
            var own = new TranslationMemory(rows.Rows[0]);
            // Row 0 (SRC O, TMTYPE 102) is expected to give a project memory of the own-project
            // source and collector role. Row 1 (SRC G) is expected to give a shared standalone
            // memory with no role, and row 2 an own standalone memory.
            Assert.Equal(TranslationMemoryTypes.Project, own.Type);
            Assert.Equal(TranslationMemorySources.OwnProject, own.Source);
            Assert.Equal(TranslationMemoryRoles.FastProjectCollector, own.Role);
            Assert.Equal(12, own.SegmentsCount);
            Assert.Null(own.ProjectId);

            var shared = new TranslationMemory(rows.Rows[1]);
            Assert.Equal(TranslationMemoryTypes.Standalone, shared.Type);
            Assert.Equal(TranslationMemorySources.Shared, shared.Source);
            Assert.Equal(TranslationMemoryRoles.Undefined, shared.Role);
            Assert.Equal(5L, shared.ClientFirm);

            Assert.Equal(TranslationMemorySources.OwnStandalone, new TranslationMemory(rows.Rows[2]).Source);
        }

        [Fact]
        public void ProjectMemoriesCarryTheirPenalties()
        {
            var memory = new ProjectTranslationMemory(Memories().Rows[0]);
            // Before project data is attached, priority is 2, the tags penalty is 1 and the memory
            // is not in a project.
            Assert.Equal(2, memory.Priority);
            Assert.Equal(1, memory.TagsPenalty);
            Assert.False(memory.InProject);

            // Attaching the project row replaces the name, the priority, all four penalties and
            // the role, and marks the memory as in the project.
            memory.LoadProjectAttachedDataRow(Row("TMID", 4L, "TMNAME", "Attached", "PRIORITY", 1, "PENDOMAIN", 5, "PENREF", 6, "PENTAGS", 7, "PENMUL", 8, "TMTYPE", 2L));
            Assert.True(memory.InProject);
            Assert.Equal("Attached", memory.Name);
            Assert.Equal(new[] { 1, 5, 6, 7, 8 }, new[] { memory.Priority, memory.DomainPenalty, memory.ReferencePenalty, memory.TagsPenalty, memory.MultiplePenalty });
            Assert.Equal(TranslationMemoryRoles.FastProject, memory.Role);

            var copy = new ProjectTranslationMemory();
            // CopyFrom carries over the penalties and the in-project flag, and Copy keeps them as
            // well.
            copy.CopyFrom(memory);
            Assert.Equal(5, copy.DomainPenalty);
            Assert.True(copy.InProject);
            Assert.Equal(7, memory.Copy().TagsPenalty);
        }

        [Fact]
        public void ALinkedProjectTakesItsProjectsDetails()
        {
            var project = new Project { Id = 9, Name = "Web", Manager = 1, ManagerName = "Novak Ana", ClientType = ProjectClientTypes.UserDefinedClient, ClientFirmId = 7,
                                        ClientFirmName = "Acme", Source = ProjectSources.External, OwnerFirm = 3, OwnerName = "Kos Eva", SourceLanguageCode = "en" };
            // Row 1 has its own PID of 8, while the linked project's id is 9.
            var linked = new ProjectLinked(new TranslationMemory(Memories().Rows[1]), project);

            Assert.Equal(9L, linked.ProjectId);
            // The cast reaches the base property, which ProjectLinked hides with the project's id.
            Assert.Equal(8L, ((TranslationMemory)linked).ProjectId);
            // ProjectMyClient comes from the project's client firm, while ClientFirm keeps the
            // row's MYCLIENT value of 5.
            Assert.Equal(7L, linked.ProjectMyClient);
            Assert.Equal(5L, linked.ClientFirm);
            Assert.Equal("Acme", linked.ClientFirmName);
            // The name still comes from the memory row, not from the project.
            Assert.True(linked.PassedWithProject);
            Assert.Equal("Main", linked.Name);
        }
    }
}
