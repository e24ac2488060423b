using System;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using Xunit;

namespace JaldeMex.Tests.KernelController063
{
    /// <summary>
    /// The kernel's entry as the application uses it: use cases taken with GetUseCase. Building a
    /// network needs the catalogue and the regional dictionaries (not shipped yet), so new
    /// project, save/open and export are not run here.
    /// </summary>
    [Collection("RegulationArea")]
    public class KernelControllerTests
    {
        [Fact]
        public void GetUseCase_BuildsEachUseCaseOnceAndCachesItUnderItsType()
        {
            var controller = new KernelController();

            var newProject = controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseNewProject);
            Assert.IsType<UseCaseNewProject>(newProject);
            Assert.Same(newProject, controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseNewProject));

            // Two types building the same class get their own instances.
            var xml = controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseImportEcodialXmlFile);
            var idXml = controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseImportIdXmlFile);
            Assert.IsType<UseCaseImportEcodialXmlFile>(idXml);
            Assert.NotSame(xml, idXml);

            // A type the factory does not build gives null.
            Assert.Null(controller.GetUseCase(KernelUseCaseTypeEnumeration.Unknown));
        }

        [Fact]
        public void GetUseCase_CleanControllerStartsANewCache()
        {
            var controller = new KernelController();
            var save = controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSaveProject);

            controller.CleanController();

            Assert.NotSame(save, controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSaveProject));
        }
    }
}
