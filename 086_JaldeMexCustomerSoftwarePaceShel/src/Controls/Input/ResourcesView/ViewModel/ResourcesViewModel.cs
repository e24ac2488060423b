/*
 * Builds a flat list of resource view models from the resource sets an external manager returns
 * for the current UI culture. Each available resource becomes one entry labelled with its set's
 * localized name and comment. The set whose Id is PICTURE, compared case-insensitively, is skipped
 * when includePicture is false.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using JaldeMex.CustomerSoftware.IdqsFoundations.ExternalResourceManager;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using System.Linq;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.Input.ResourcesView.ViewModel
{
    public class ResourcesViewModel : ViewModelBase
    {
        private readonly ObservableCollection<ResourceViewModel> resources;

        /// <summary>
        /// Defaults to including the PICTURE set.
        /// </summary>
        public ResourcesViewModel( IExternalResourceManager externalResourceManager )
           : this( externalResourceManager, true )
        {            
        }

        public ResourcesViewModel( IExternalResourceManager externalResourceManager, bool includePicture )
        {
            if ( externalResourceManager == null )
                throw new ArgumentNullException( "externalResourceManager" );

            var resourcesList = new ObservableCollection<ResourceViewModel>();

            var resourceSets = externalResourceManager.GetResourceSets( CultureInfo.CurrentUICulture, true );

            foreach ( var resourceSet in resourceSets.Where( res => includePicture || !String.Equals( res.Id, "PICTURE", StringComparison.CurrentCultureIgnoreCase )  ))
            {
                // A null set name or comment becomes an empty string instead of being looked up by
                // culture.
                foreach ( var resource in resourceSet.Where( resource => resource.IsAvailable ) )
                    resourcesList.Add( new ResourceViewModel( resource, resourceSet.Name == null ? string.Empty : resourceSet.Name[CultureInfo.CurrentUICulture], resourceSet.Comment == null ? string.Empty : resourceSet.Comment[CultureInfo.CurrentUICulture] ) );
            }

            // The list is copied into the exposed collection once; nothing in this class adds or
            // removes entries afterwards.
            resources = new ObservableCollection<ResourceViewModel>( resourcesList );
        }

        public ObservableCollection<ResourceViewModel> Resources
        {
            get
            {
                return resources;
            }
        }
    }
}
