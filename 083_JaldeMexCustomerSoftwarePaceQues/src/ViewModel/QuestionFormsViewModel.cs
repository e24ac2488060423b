using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using System.Windows.Input;
using System.Collections.Specialized;

using JaldeMex.CustomerSoftware.Pace.QuestionForms;
using JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.CustomerSoftware.Pace.QuestionFormsGui.ViewModel
{
    /// <summary>
    /// A view for <see cref="QuestionFormsViewModel"/> is decomposes of a Tab control containing for each tab the UserControl 
    /// for chapter identified by the ChapterViewModel.
    /// This QuestionFormsViewModel is creating, for each Chapter, a ChapterViewModel.
    /// The way the view is solving the different DataContexts necessary for the XAML binding is as follows:
    /// the View contains the QuestionFormsViewModel containing ChapterViewModel.
    /// Each TabItem is responsible fo a Chapter, thus the view model of the TabItem is a ChapterViewModel.
    /// </summary>
    /// 
    /// The QuestionFormsViewModel purpose is to organize his childs ViewModel (=ChapterViewModel) by managing the following operations:
    /// 1/ ordering a collection of CharpterViewModel in step with the chapters of the form
    /// 2/ management tab navigation (previous/next)
    /// In the view the TabItem are bound to the Chapters collection.
    public class QuestionFormsViewModel : ViewModelBase
    {
        #region Fields
        /// <summary>
        /// Kept in the same order as the form's chapters. Only the handlers below change it, and
        /// the view sees it through Chapters.
        /// </summary>
        private ObservableCollection<ChapterViewModel> chapters;
        private int selectedTabIndex;
        private QuestionForm questionForm;
        private bool displayNavigation;
        #endregion

        #region Events
        /// <summary>
        /// Raised for every property change of the wrapped form, with the form as sender and the
        /// original event arguments.
        /// </summary>
        public event EventHandler SelectedValuesChanged;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="QuestionFormsViewModel"/> class.
        /// </summary>
        /// <param name="form">The form.</param>
        /// <exception cref="ArgumentNullException">If the <see cref="QuestionForm"/> is null.</exception>
        public QuestionFormsViewModel(QuestionForm form)
        {
            if (form == null)
            {
                throw new ArgumentNullException("form");
            }

            this.chapters = new ObservableCollection<ChapterViewModel>();
            this.questionForm = form;

            // A form with no chapter list gives an empty tab list rather than failing.
            if (form.Chapters != null)
            {
                foreach (Chapter chapter in form.Chapters)
                {
                    this.chapters.Add(new ChapterViewModel(chapter));
                }
            }

            // Fixed at construction: a settings form never shows previous/next navigation.
            this.displayNavigation = !(form is SettingsForm); //Hide tabs when it is a settings form
            // These handlers keep SelectedValuesChanged and the chapter list in step with the form
            // from here on.
            this.questionForm.PropertyChanged += new PropertyChangedEventHandler(this.questionForm_PropertyChanged);
            this.questionForm.ChaptersCollectionChanged += new NotifyCollectionChangedEventHandler(this.form_ChaptersCollectionChanged);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the chapters.
        /// </summary>
        /// <value>The chapters.</value>
        public ReadOnlyObservableCollection<ChapterViewModel> Chapters
        {
            // Each read returns a new read-only wrapper over the same collection, so changes made
            // by the handlers show through every wrapper.
            get { return new ReadOnlyObservableCollection<ChapterViewModel>(this.chapters); }
        }

        /// <summary>
        /// Returns True when the form contains required question.
        /// </summary>
        /// <value><c>true</c> if this instance is required form; otherwise, <c>false</c>.</value>
        public bool IsRequiredForm
        {
            get
            {
                // Counts only what the user can see. A required question in a hidden chapter or
                // section, or a hidden required question, does not make the form required.
                return this.Chapters.Where(chapterViewModel => chapterViewModel.IsVisible)
                    .Any(chapterViewModel => chapterViewModel.Sections
                        .Where(sectionViewModel => sectionViewModel.IsVisible)
                        .Any(sectionViewModel => sectionViewModel.Questions.Any(questionViewModel => questionViewModel.IsVisible && questionViewModel.IsRequired)));
            }
        }

        /// <summary>
        /// Gets or sets the index of the selected tab.
        /// </summary>
        /// <value>The index of the selected tab.</value>
        public int SelectedTabIndex
        {
            get
            {
                return this.selectedTabIndex;
            }
            set
            {
                // Raises the change only for a new value, so setting the current index again does
                // not notify the view.
                if (value != this.selectedTabIndex)
                {
                    this.selectedTabIndex = value;
                    this.OnPropertyChanged("SelectedTabIndex");
                }
            }
        }

        /// <summary>
        /// Gets the wrapped form.
        /// </summary>
        /// <value>The form.</value>
        public QuestionForm Form
        {
            get { return this.questionForm; }
        }

        /// <summary>
        /// Gets a value indicating whether is possible to navigate between the <see cref="ChapterViewModel"/> using the previous and next buttons.
        /// </summary>
        /// <value><c>true</c> if this instance is display navigation between <see cref="ChapterViewModel"/>; otherwise, <c>false</c>.</value>
        public bool DisplayNavigation
        {
            get
            {
                return this.displayNavigation;
            }
        }
        #endregion

        #region Methods
        private void questionForm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.SelectedValuesChanged != null)
            {
                this.SelectedValuesChanged(sender, e);
            }
        }

        [NCoverExclusions.CoverageExclude]
        private void form_ChaptersCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Events whose sender is not a QuestionForm are ignored. Reset rebuilds from the
            // wrapped form, not from the sender.
            QuestionForm form = sender as QuestionForm;
            int startingIndex = e.NewStartingIndex;
            if (form != null)
            {
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        foreach (Chapter newChapter in e.NewItems)
                        {
                            ChapterViewModel chapterViewModel = new ChapterViewModel(newChapter);
                            // An index of -1 means the position is unknown, so the chapter goes to
                            // the end. Otherwise the items go in one after another; for example,
                            // two chapters at index 2 land at 2 and 3.
                            if (startingIndex != -1)
                            {
                                this.chapters.Insert(startingIndex++, chapterViewModel);
                            }
                            else
                            {
                                this.chapters.Add(chapterViewModel);
                            }
                        }
                        break;
                    case NotifyCollectionChangedAction.Move:
                        // Old view models are found by chapter Id and dropped, and an Id not in
                        // the list is skipped. The moved chapters then get new view models at the
                        // new index.
                        foreach (Chapter chapter in e.OldItems)
                        {
                            ChapterViewModel chapterViewModel = this.chapters.SingleOrDefault(vm => vm.Id == chapter.Id);
                            if (chapterViewModel != null)
                            {
                                this.chapters.Remove(chapterViewModel);
                            }
                        }

                        foreach (Chapter newChapter in e.NewItems)
                        {
                            ChapterViewModel chapterViewModel = new ChapterViewModel(newChapter);
                            if (startingIndex != -1)
                            {
                                this.chapters.Insert(startingIndex++, chapterViewModel);
                            }
                            else
                            {
                                this.chapters.Add(chapterViewModel);
                            }
                        }
                        break;
                    case NotifyCollectionChangedAction.Remove:
                        // Chapters are matched by Id, so a chapter with no view model is skipped.
                        foreach (Chapter chapter in e.OldItems)
                        {
                            ChapterViewModel chapterViewModel = this.chapters.SingleOrDefault(vm => vm.Id == chapter.Id);
                            if (chapterViewModel != null)
                            {
                                this.chapters.Remove(chapterViewModel);
                            }
                        }

                        break;
                    case NotifyCollectionChangedAction.Replace:
                        // Old and new items are paired by position. The new view model takes the
                        // exact slot of the one it replaces, so the tab order stays the same.
                        for (int i = 0; i < e.OldItems.Count; i++)
                        {
                            ChapterViewModel chapterVM = this.chapters.SingleOrDefault(vm => vm.Id == (e.OldItems[i] as Chapter).Id);
                            if (chapterVM != null)
                            {
                                int chapterIndex = this.chapters.IndexOf(chapterVM);
                                ChapterViewModel newChapterVM = new ChapterViewModel(e.NewItems[i] as Chapter);
                                this.chapters.RemoveAt(chapterIndex);
                                this.chapters.Insert(chapterIndex, newChapterVM);
                            }
                        }
                        break;
                    case NotifyCollectionChangedAction.Reset:
                    // Anything else, including Reset, discards all view models and rebuilds the
                    // list from the form's current chapters.
                    default:
                        this.chapters.Clear();
                        foreach (Chapter chapter in this.questionForm.Chapters)
                        {
                            ChapterViewModel chapterViewModel = new ChapterViewModel(chapter);
                            this.chapters.Add(chapterViewModel);
                        }
                        break;
                }
            }
        }
        #endregion

        #region commands
        private ICommand nextCommand;
        [NCoverExclusions.CoverageExclude]
        public ICommand NextCommand
        {
            get
            {
                // Created on first read, so the view always binds to the same command instance.
                if (this.nextCommand == null)
                {
                    this.nextCommand = new RelayCommand(this.Next);
                }
                return this.nextCommand;
            }
        }

        [NCoverExclusions.CoverageExclude]
        private void Next()
        {
            // Wraps from the last tab to the first; with 4 chapters, index 3 goes to 0.
            if (this.chapters.Count == 0)
            {
                return;
            }
            SelectedTabIndex = (SelectedTabIndex + 1) % this.chapters.Count;
        }

        private ICommand previousCommand;
        [NCoverExclusions.CoverageExclude]
        public ICommand PreviousCommand
        {
            get
            {
                if (this.previousCommand == null)
                {
                    this.previousCommand = new RelayCommand(this.Previous);
                }
                return this.previousCommand;
            }
        }

        [NCoverExclusions.CoverageExclude]
        private void Previous()
        {
            // Wraps from the first tab to the last; with 4 chapters, index 0 goes to 3.
            SelectedTabIndex = (SelectedTabIndex > 0) ? SelectedTabIndex - 1 : Chapters.Count - 1;
        }
        #endregion
    }
}
