/*
 * Checks whether a saved project file can be read back in the current setting before it is loaded.
 * CheckProject turns the file into an in-memory byte buffer, decompressing it with GZip when
 * possible and taking the raw bytes otherwise. CheckStream then reads the serialized objects from
 * that buffer in a fixed order, returning false on any failure or on a regulation area that
 * differs from the current one.
 */
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Project;
using System;
using System.IO;
using ICSharpCode.SharpZipLib.GZip;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller;
using JaldeMex.CustomerSoftware.Kernel.Controller.ProjectUseCases;


namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.ProjectUseCases
{
	public static class CheckDeserializationUtility
	{
		private static byte[] ReadFully(Stream stream)
		{
			// Copies the stream in 32 KB chunks until Read returns zero, so a stream of unknown
			// length such as a GZip stream can be buffered whole.
			byte[] buffer = new byte[32768];
			using (MemoryStream ms = new MemoryStream())
			{
				while (true)
				{
					int read = stream.Read(buffer, 0, buffer.Length);
					if (read <= 0)
						return ms.ToArray();
					ms.Write(buffer, 0, read);
				}
			}
		}

		public static bool CheckProject(string loadProjectPath)
		{
			bool retVal = true;
			using (FileStream fileStreamReader = new FileStream(loadProjectPath, FileMode.Open, FileAccess.Read))
			{
				byte[] buffer;
				try
				{
					using (GZipInputStream streamToDeserialize = new GZipInputStream(fileStreamReader))
					{
						buffer = ReadFully(streamToDeserialize);
					}
				}
				catch (GZipException)
				{
					// A file that is not valid GZip is reread from its start as uncompressed data,
					// even if some bytes were already decompressed before the error.
					using (FileStream fileStreamReader2 = new FileStream(loadProjectPath, FileMode.Open, FileAccess.Read))
					{
						buffer = new byte[fileStreamReader2.Length];
						fileStreamReader2.Position = 0;
						fileStreamReader2.Read(buffer, 0, (int)fileStreamReader2.Length);
					}
				}

				using (MemoryStream memoryStream = new MemoryStream(buffer))
				{
					retVal = CheckStream(memoryStream);
				}
			}

			return retVal;
		}

		public static bool CheckStream(Stream stream)
		{
			bool retVal = true;
			try
			{
				KernelProjectContext projectContext = null;
				projectContext = BinSerializer.Load<KernelProjectContext>(projectContext, stream);
				if (projectContext != null)
				{
					// A project saved for another regulation area fails here and nothing further
					// is read.
					if (projectContext.RegulationAreaSetting != ElectricalResourcesResources.Instance.RegulationAreaSetting)
					{
						retVal = false;
					}
				}
				if (retVal)
				{
					KernelProject kernelProject = new KernelProject();
					kernelProject = BinSerializer.Load<KernelProject>(kernelProject, stream);
					IImportResult importResult = null;
					// The import result is optional in the stream: if it loads as null, the
					// position is rewound so the next object is read from where the import result
					// would have started.
					long actualPosition = stream.Position;
					importResult = BinSerializer.Load<IImportResult>(importResult, stream);
					if (importResult == null)
					{
						stream.Position = actualPosition;
					}

					if (kernelProject == null)
						return false;
					kernelProject.InitProjectContext();

					// A failure loading the manual choice solution or its wishes sets the result
					// to false, but the remaining reads still run; any other exception is caught
					// by the outer handler.
					bool isException = false;
					NetworkManualChoiceSolution manualChoiceSolution = new NetworkManualChoiceSolution();
					try
					{
						manualChoiceSolution = BinSerializer.Load<NetworkManualChoiceSolution>(manualChoiceSolution, stream);
					}
					catch (Exception)
					{
						isException = true;
					}
					if (isException)
					{
						retVal = false;
					}
					else if (retVal && manualChoiceSolution != null)
					{
						// Reading the property inside the outer try means any exception its getter
						// raises also yields false.
						var dico = manualChoiceSolution.ManualChoiceComponentDictionary;
					}

					bool isException3 = false;

					NetworkManualChoiceSolutionWishes manualChoiceSolutionWishes = new NetworkManualChoiceSolutionWishes();
					try
					{
						manualChoiceSolutionWishes = BinSerializer.Load<NetworkManualChoiceSolutionWishes>(manualChoiceSolutionWishes, stream);
					}
					catch (Exception)
					{
						isException3 = true;
					}
					if (isException3)
					{
						retVal = false;
					}
					else if (retVal && manualChoiceSolutionWishes != null)
					{
						var list = manualChoiceSolutionWishes.ManualChoiceSolutionWishesDictionaryProperty;
					}
				}
			}
			catch (Exception)
			{
				retVal = false;
				return retVal;
			}

			return retVal;
		}
	}
}
