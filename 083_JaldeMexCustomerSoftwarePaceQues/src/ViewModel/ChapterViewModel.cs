namespace JaldeMex.CustomerSoftware.Pace.QuestionFormsGui.ViewModel
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.Globalization;
	using System.Linq;
	using JaldeMex.CustomerSoftware.Pace.QuestionForms;
	using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

	/// <summary>
	/// Chapter view model
	/// </summary>
	public class ChapterViewModel : ViewModelBase
	{
		/// <summary>
		/// The chapter
		/// </summary>
		private Chapter chapter;
		
		/// <summary>
		/// The sections
		/// </summary>
		private ObservableCollection<SectionViewModel> sections;

		/// <summary>
		/// Gets the id.
		/// </summary>
		/// <value>The id.</value>
		public string Id
		{
			get { return this.chapter.Id; }
		}
		
		/// <summary>
		/// Gets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name
		{
			get
			{
				// Falls back to an empty string when the chapter has no localized name, so
				// bindings never receive null.
				return this.chapter.Name != null ? this.chapter.Name[CultureInfo.CurrentUICulture] : string.Empty;
			}
		}

		/// <summary>
		/// Gets the description.
		/// </summary>
		/// <value>The description.</value>
		public string Description
		{
			get
			{
				// Same fallback as Name: a missing description shows as an empty string.
				return this.chapter.Description != null ? this.chapter.Description[CultureInfo.CurrentUICulture] : string.Empty;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is visible.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is visible; otherwise, <c>false</c>.
		/// </value>
		public bool IsVisible
		{
			get { return this.chapter.IsVisible; }
		}

		/// <summary>
		/// Gets a value indicating whether this instance is read only.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is read only; otherwise, <c>false</c>.
		/// </value>
		public bool IsReadOnly
		{
			get { return this.chapter.IsReadOnly; }
		}

		/// <summary>
		/// Gets the chapter.
		/// </summary>
		/// <value>The chapter.</value>
		public Chapter Chapter
		{
			get { return this.chapter; }
		}
		
		/// <summary>
		/// Gets the sections.
		/// </summary>
		/// <value>The sections.</value>
		public ObservableCollection<SectionViewModel> Sections
		{
			get { return this.sections; }
		}

		/// <summary>
		/// Initializes a new instance of the ChapterViewModel class
		/// </summary>
		/// <param name="chapter">The chapter</param>
		public ChapterViewModel(Chapter chapter)
		{
			if (chapter == null)
			{
				throw new ArgumentNullException("chapter");
			}

			// The chapter stays referenced for the life of this view model; its events are
			// subscribed below and never detached here.
			this.chapter = chapter;

			this.sections = new ObservableCollection<SectionViewModel>();

			// A chapter without a sections list yields an empty collection rather than a null one.
			if (chapter.Sections != null)
			{
				foreach (Section section in chapter.Sections)
				{
					SectionViewModel sectionViewModel = new SectionViewModel(section);
					this.sections.Add(sectionViewModel);
				}
			}

			// Subscribed after the initial fill so the first change notification starts from a
			// complete copy of the sections.
			this.chapter.SectionsCollectionChanged += this.reportChapter_SectionsCollectionChanged;
			this.chapter.PropertyChanged += this.reportChapter_PropertyChanged;
		}

		/// <summary>
		/// Reports the chapter_ sections collection changed.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.Collections.Specialized.NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
		private void reportChapter_SectionsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Only the sender is type-checked; the Reset branch rebuilds from the stored chapter,
			// not from the sender.
			Chapter chapter = sender as Chapter;
			int newIndex = e.NewStartingIndex;

			if (chapter != null)
			{
				switch (e.Action)
				{
					// Reset and any unlisted action rebuild the whole collection, which keeps it
					// in step whatever the event reports.
					case NotifyCollectionChangedAction.Reset:
					default:
						this.sections.Clear();
						foreach (Section section in this.chapter.Sections)
						{
							SectionViewModel sectionViewModel = new SectionViewModel(section);
							this.sections.Add(sectionViewModel);
						}

						break;
					case NotifyCollectionChangedAction.Add:
						foreach (Section section in e.NewItems)
						{
							SectionViewModel modulesViewModel = new SectionViewModel(section);
							// A starting index of -1 means the source gave no position, so items
							// are appended. Otherwise each item is inserted at the next index,
							// e.g. two items at index 3 land at 3 and 4.
							if (newIndex != -1)
							{
								this.sections.Insert(newIndex++, modulesViewModel);
							}
							else
							{
								this.sections.Add(modulesViewModel);
							}
						}

						break;
					case NotifyCollectionChangedAction.Move:
						// A move is handled as removing the old view models and creating new ones
						// at the new index, so the moved sections get fresh view model instances.
						foreach (Section section in e.OldItems)
						{
							// Matching is by section Id; SingleOrDefault throws if two view models
							// share an Id.
							SectionViewModel modulesViewModel = this.sections.SingleOrDefault(vm => vm.Id == section.Id);
							if (modulesViewModel != null)
							{
								this.sections.Remove(modulesViewModel);
							}
						}

						foreach (Section section in e.NewItems)
						{
							SectionViewModel modulesViewModel = new SectionViewModel(section);
							if (newIndex != -1)
							{
								this.sections.Insert(newIndex++, modulesViewModel);
							}
							else
							{
								this.sections.Add(modulesViewModel);
							}
						}

						break;
					case NotifyCollectionChangedAction.Remove:
						foreach (Section section in e.OldItems)
						{
							SectionViewModel modulesViewModel = this.sections.SingleOrDefault(vm => vm.Id == section.Id);
							if (modulesViewModel != null)
							{
								this.sections.Remove(modulesViewModel);
							}
						}

						break;
					case NotifyCollectionChangedAction.Replace:
						// Old and new items are paired by position, so both lists must have the
						// same length.
						for (int i = 0; i < e.OldItems.Count; ++i)
						{
							SectionViewModel modulesViewModel = this.sections.SingleOrDefault(vm => vm.Id == (e.OldItems[i] as Section).Id);
							if (modulesViewModel != null)
							{
								int index = this.sections.IndexOf(modulesViewModel);
								SectionViewModel modulesViewModel2 = new SectionViewModel(e.NewItems[i] as Section);

								// Removing and inserting at the same index keeps the replacement
								// in the old section's place.
								this.sections.RemoveAt(index);
								this.sections.Insert(index, modulesViewModel2);
							}
						}

						break;
				}
			}
		}

		/// <summary>
		/// Reports the chapter_ property changed.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
		private void reportChapter_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Every chapter property change is re-raised under the same name, so bindings to Name,
			// IsVisible and the like refresh.
			this.OnPropertyChanged(e.PropertyName);
		}
	}
}
