namespace JaldeMex.CustomerSoftware.IdqsFoundations.ExternalResourceManager
{
   using System;
   using System.Diagnostics;
   using System.IO;
   using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;

   /// <summary>
   /// An external resource is a resource that can participate in a
   /// resource set collection, application integration, resources are
   /// identified by their owner and id.
   /// </summary>
   public interface IExternalResource {

      /// <summary>
      /// Gets the ID of the resource.
      /// </summary>
      string Id { 
         get; 
      }

      /// <summary>
      /// Gets the name of the resource.
      /// </summary>
      IGlobalObject<string> Name { 
         get; 
      }

      /// <summary>
      /// Gets the comment of the resource.
      /// </summary>
      IGlobalObject<string> Comment { 
         get; 
      }

      /// <summary>
      /// Gets the type of the resource. This method is used to determine
      /// what accessors are available to read the resource.
      /// </summary>
      /// <returns>The type of the resource. MIME types are preferred but not required.</returns>
      string Type { 
         // Resource sets in the manager use this value as the key, so it must not change once the
         // resource is added.
         get; 
      }

      /// <summary>
      /// Gets the size of the resource.
      /// <para>This property returns -1 if the size of the resource cannot be known without reading it in memory.</para>
      /// </summary>
      /// <returns>The size of the resource, in bytes.</returns>
      long Size { 
         // -1 is the only value this interface reserves; it means the size is not known without
         // reading the resource.
         get; 
      }

      /// <summary>
      /// Gets a value indicating whether the resource is available.
      /// <para>This method allows to check rapidly for the availability of a resource.</para>
      /// </summary>
      /// <returns>True if the resource is available, false otherwise.</returns>
      bool IsAvailable { 
         get; 
      }

      /// <summary>
      /// Gets a value indicating whether the resource is local.
      /// <para>This method allows to know if the resource is local and can be launched/copied by the service instead of being sent to the client.</para>
      /// </summary>
      /// <returns>True if the resource is local, false otherwise.</returns>
      bool IsLocal { 
         get; 
      }

      /// <summary>
      /// Gets the available accessors of the resource.
      /// <para>This method allows to ask for what accessors are available to access the resource value.</para>
      /// </summary>
      /// <returns>The available accessors.</returns>
      ExternalResourceAccessors AvailableAccessors { 
         // Callers should check this before calling an accessor. The base implementation throws
         // NotSupportedException for accessors that are not overridden.
         get; 
      }

      /// <summary>
      /// Reads the resource.
      /// <para>The type of the object to return depends on the resource type.</para>
      /// <para>For text resources, this method returns a string object.</para>
      /// <para>For XML resources, this method returns a Document (or other XmlNode subtype) object.</para>
      /// </summary>
      /// <returns>The value of the resource.</returns>
      object Read();

      /// <summary>
      /// Opens a stream to read the resource.
      /// <para>The type of the stream to return depends on the resource type.</para>
      /// </summary>
      /// <returns>A stream to read the real data of the resource.</returns>
      Stream Open();

      /// <summary>
      /// Gets the file object of the resource.
      /// <para>The method causes the resource to be copied on the disk if needed and return a file on the disk.</para>
      /// </summary>
      /// <returns>The file object to access the file on disk.</returns>
      FileInfo GetFile();

      /// <summary>
      /// Returns the URL of the resource.
      /// <para>The URL scheme can be http/https, igr or any other scheme. The igr scheme is preferred and XSR will be supporting URL resolution based on the igr scheme when sending resources to the client</para>
      /// </summary>
      /// <returns>A URL for the resource.</returns>
      Uri GetUri();

      /// <summary>
      /// Launches the external viewer to access the resource.
      /// <para>The method return the process object that represents the spawned process.</para>
      /// </summary>
      /// <returns>The process object of the spawned process.</returns>
      Process LaunchViewer();

      /// <summary>
      /// Gets the value of the custom accessor.
      /// <para>The type of the object to return is agreed upon between the caller and the callee.</para>
      /// </summary>
      /// <returns>The value of the custom accessor.</returns>
      object GetCustomAccessor();

   }
}
