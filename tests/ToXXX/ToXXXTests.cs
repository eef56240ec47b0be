using System;
using System.IO;
using jpeg.Models;
using ToXXX.Items;
using ToXXX.Records;
using Xunit;

namespace Tests.ToXXX
{
    public class ToXXXTests
    {
        [Fact]
        public void IntegrityCheckRefusesThisBuild()
        {
            var error = Assert.Throws<TypeInitializationException>(() => new DispatcherItem());
            Assert.Equal("ToXXX is tampered.", error.InnerException.Message);
        }

        [Fact]
        public void FileRecordGivesTimesAndSize()
        {
            DateTime created = new DateTime(2024, 1, 2, 3, 4, 5), accessed = created.AddHours(1), written = created.AddDays(1);
            long c = created.ToFileTime(), a = accessed.ToFileTime(), w = written.ToFileTime();
            var record = new GetterAttr
            {
                _ResolverAttr = FileAttributes.ReadOnly,
                m_SingletonAttr = (uint)c, databaseAttr = (uint)(c >> 32),
                m_ProducerAttr = (uint)a, workerAttr = (uint)(a >> 32),
                m_SetterAttr = (uint)w, tokenAttr = (uint)(w >> 32),
                m_StatusAttr = 1, m_RoleAttr = 5,
            };
            var model = new SerializerOrderModel("report.pdf", record);
            Assert.Equal(created, model.ListService);
            Assert.Equal(accessed, model.PushService);
            Assert.Equal(written, model.ExcludeService);
            Assert.Equal(4294967301L, model.requestAttr);
            Assert.Equal(FileAttributes.ReadOnly, model.fieldAttr);
            Assert.Equal("report.pdf", model.ToString());
            Assert.Contains("m_StatusAttr 	= 1\r\n m_RoleAttr 	= 5", record.ToString());
        }
    }
}
