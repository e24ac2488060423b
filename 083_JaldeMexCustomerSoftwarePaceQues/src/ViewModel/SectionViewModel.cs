using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using JaldeMex.CustomerSoftware.Pace.QuestionForms;

namespace JaldeMex.CustomerSoftware.Pace.QuestionFormsGui.ViewModel
{
	/// <summary>
	/// Presents one section's questions for RegionInfo.CurrentRegion only; other regions' questions
	/// never enter Questions.
	/// </summary>
	public class SectionViewModel : ViewModelBase
	{
		private Section section;
		private ObservableCollection<QuestionViewModel> questions;

		public string Id
		{
			get { return section.Id; }
		}

		public string Name
		{
			get
			{
				if (section.Name != null)
				{
					// The name is looked up per CurrentUICulture, so a culture change only shows
					// after the next PropertyChanged for Name.
					return section.Name[CultureInfo.CurrentUICulture];
				}

				return string.Empty;
			}
		}

		public string Description
		{
			get
			{
				if (section.Description != null)
				{
					return section.Description[CultureInfo.CurrentUICulture];
				}

				return string.Empty;
			}
		}

		public bool IsVisible
		{
			get { return section.IsVisible; }
		}

		public bool IsReadOnly
		{
			get { return section.IsReadOnly; }
		}

		public Section Section
		{
			get { return section; }
		}

		public ObservableCollection<QuestionViewModel> Questions
		{
			get { return questions; }
		}

		public SectionViewModel(Section section)
		{
			if (section == null)
			{
				throw new ArgumentNullException("section");
			}

			this.section = section;
			questions = new ObservableCollection<QuestionViewModel>();

			QuestionCollection questionCollection = null;

			var questionCollectionDictionary = section.Questions;
			// A missing or empty dictionary, or no entry for the current region, leaves Questions
			// empty instead of throwing.
			if (questionCollectionDictionary != null &&
			    questionCollectionDictionary.Count > 0 &&
			    questionCollectionDictionary.ContainsKey(RegionInfo.CurrentRegion))
			{
				questionCollection = questionCollectionDictionary[RegionInfo.CurrentRegion];
			}

			if (questionCollection != null)
			{
				foreach (var question in questionCollection)
				{
					var questionViewModel = new QuestionViewModel(question);
					questions.Add(questionViewModel);
				}
			}

			// These subscriptions are never removed, so the section keeps this view model alive as
			// long as the section lives.
			this.section.RegionsCollectionChanged += new NotifyCollectionChangedEventHandler(reportSection_RegionsCollectionChanged);
			this.section.PropertyChanged += new PropertyChangedEventHandler(reportSection_PropertyChanged);

			// Only the current region's collection is watched; a region added later gets no
			// CollectionChanged handler here, so its later edits are not mirrored.
			if (this.section.Questions.ContainsKey(RegionInfo.CurrentRegion))
			{
				((ObservableCollection<Question>)this.section[RegionInfo.CurrentRegion]).CollectionChanged += new NotifyCollectionChangedEventHandler(SectionViewModel_CollectionChanged);
			}
		}

		/// <summary>
		/// Mirrors region additions and removals into Questions, acting only when the changed
		/// region is the current one.
		/// </summary>
		private void reportSection_RegionsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			var currentReport = sender as Section;

			if (currentReport != null)
			{
				switch (e.Action)
				{
					case NotifyCollectionChangedAction.Add:
						//Adding a region
						foreach (RegionInfo regionInfo in e.NewItems)
						{
							if (RegionInfo.CurrentRegion.Equals(regionInfo) && section.Questions.ContainsKey(regionInfo))
							{
								var questionCollection = section.Questions[regionInfo];

								if (questionCollection != null)
								{
									foreach (var question in questionCollection)
									{
										questions.Add(new QuestionViewModel(question));
									}
								}
							}
						}

						break;

					case NotifyCollectionChangedAction.Remove:
						//Removing a region
						foreach (RegionInfo regionInfo in e.OldItems)
						{
							if (RegionInfo.CurrentRegion.Equals(regionInfo) && section.Questions.ContainsKey(regionInfo))
							{
								var questionCollection = section.Questions[regionInfo];

								if (questionCollection != null)
								{
									foreach (var question in questionCollection)
									{
										// Questions are matched by Id; SingleOrDefault throws if
										// two view models share an Id.
										var qvm = questions.SingleOrDefault(vm => vm.Id == question.Id);

										if (qvm != null)
										{
											questions.Remove(qvm);
										}
									}
								}
							}
						}

						break;

					case NotifyCollectionChangedAction.Reset:
					default:
						//Change entire list
						foreach (RegionInfo regionInfo in e.NewItems)
						{
							if (RegionInfo.CurrentRegion.Equals(regionInfo) && section.Questions.ContainsKey(regionInfo))
							{
								// Clearing happens inside the loop, so the list is rebuilt from
								// the current region's questions.
								questions.Clear();
								if (currentReport.Questions != null && currentReport.Questions[regionInfo] != null)
								{
									foreach (var question in section.Questions[regionInfo])
									{
										var questionViewModel = new QuestionViewModel(question);
										questions.Add(questionViewModel);
									}
								}
							}
						}
						break;
				}
			}
		}

		/// <summary>
		/// Forwards the section's property names unchanged, so Name, Description, IsVisible and
		/// IsReadOnly bindings refresh when the section raises them.
		/// </summary>
		private void reportSection_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			OnPropertyChanged(e.PropertyName);
		}

		/// <summary>
		/// Keeps Questions in the same order as the current region's question collection.
		/// </summary>
		private void SectionViewModel_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			var questionCollection = sender as QuestionCollection;
			// NewStartingIndex is -1 when the source gives no position; items are then appended.
			// Example: two items added at index 3 go to 3 and 4.
			int index = e.NewStartingIndex;

			if (questionCollection != null)
			{
				switch (e.Action)
				{
					case NotifyCollectionChangedAction.Add:
						{
							foreach (Question question in e.NewItems)
							{
								var qvm = new QuestionViewModel(question);

								if (index != -1)
								{
									questions.Insert(index++, qvm);
								}
								else
								{
									questions.Add(qvm);
								}
							}

							break;
						}

					case NotifyCollectionChangedAction.Move:
						{
							// A move is handled as remove by Id, then reinsert at
							// NewStartingIndex, so the moved entries get new view models.
							foreach (Question question in e.OldItems)
							{
								var qvm = questions.SingleOrDefault(vm => vm.Id == question.Id);

								if (qvm != null)
								{
									questions.Remove(qvm);
								}
							}

							foreach (Question question in e.NewItems)
							{
								var qvm = new QuestionViewModel(question);

								if (index != -1)
								{
									questions.Insert(index++, qvm);
								}
								else
								{
									questions.Add(qvm);
								}
							}
						}

						break;

					case NotifyCollectionChangedAction.Remove:
						{
							foreach (Question question in e.OldItems)
							{
								var qvm = questions.SingleOrDefault(vm => vm.Id == question.Id);

								if (qvm != null)
								{
									questions.Remove(qvm);
								}
							}
						}

						break;

					case NotifyCollectionChangedAction.Replace:
						{
							// OldItems and NewItems are paired by position; a replaced question
							// keeps its slot in Questions.
							for (int i = 0; i < e.OldItems.Count; i++)
							{
								var qvm = questions.SingleOrDefault(vm => vm.Id == (e.OldItems[i] as Question).Id);

								if (qvm != null)
								{
									int pos = questions.IndexOf(qvm);
									var newVm = new QuestionViewModel(e.NewItems[i] as Question);

									questions.RemoveAt(pos);
									questions.Insert(pos, newVm);
								}
							}
						}

						break;

					case NotifyCollectionChangedAction.Reset:
					default:
						{
							questions.Clear();
							// Rebuilds from the current region's entry, which must exist, or the
							// indexer throws.
							foreach (Question question in section.Questions[RegionInfo.CurrentRegion])
							{
								var questionViewModel = new QuestionViewModel(question);
								questions.Add(questionViewModel);
							}
						}

						break;
				}
			}
		}

	}
}
