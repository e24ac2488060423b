using System;
using System.IO;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.PersistenceLayer
{
    /// <summary>
    /// Reads and writes project files.
    /// </summary>
    public interface IProjectPersistence
    {
        ProjectDescriptor Load(string path);

        ProjectDescriptor Load(byte[] content);

        void Save(ProjectDescriptor project, string path);
    }

    /// <summary>
    /// Project files as XML. A file that is no project raises InvalidDataException.
    /// </summary>
    public class ProjectPersistenceService : IProjectPersistence
    {
        private readonly ITypeSerializerProvider serializerProvider;
        private readonly IManagementLevelService managementLevelService;

        public ProjectPersistenceService(ITypeSerializerProvider serializerProvider, IManagementLevelService managementLevelService)
        {
            this.serializerProvider = serializerProvider;
            this.managementLevelService = managementLevelService;
        }

        public ProjectDescriptor Load(string path)
        {
            return Load(File.ReadAllBytes(path));
        }

        public ProjectDescriptor Load(byte[] content)
        {
            try
            {
                using (var stream = new MemoryStream(content))
                {
                    return (ProjectDescriptor)serializerProvider.GetSerializer(typeof(ProjectDescriptor)).Deserialize(stream);
                }
            }
            catch (InvalidOperationException e)
            {
                throw new InvalidDataException("Not a project file", e);
            }
        }

        public void Save(ProjectDescriptor project, string path)
        {
            using (var stream = File.Create(path))
            {
                serializerProvider.GetSerializer(typeof(ProjectDescriptor)).Serialize(stream, project);
            }
        }
    }

    /// <summary>
    /// Persists the user's settings.
    /// </summary>
    public interface IUserSettingsPersistence
    {
    }

    public class UserSettingsPersistence : IUserSettingsPersistence
    {
        private readonly ITypeSerializerProvider serializerProvider;
        private readonly IManagementLevelService managementLevelService;

        public UserSettingsPersistence(ITypeSerializerProvider serializerProvider, IManagementLevelService managementLevelService)
        {
            this.serializerProvider = serializerProvider;
            this.managementLevelService = managementLevelService;
        }
    }

    /// <summary>
    /// Persists the metadata sent with a program.
    /// </summary>
    public interface IMetadataPersistence
    {
    }

    public class MetadataPersistence : IMetadataPersistence
    {
        private readonly ITypeSerializerProvider serializerProvider;

        public MetadataPersistence(ITypeSerializerProvider serializerProvider)
        {
            this.serializerProvider = serializerProvider;
        }
    }
}
