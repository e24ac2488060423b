using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using NCoverExclusions;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared;

namespace JaldeMex.CustomerSoftware.Pace.QuestionFormsGui.ViewModel
{
	/// <summary>
	/// Wraps a ProgramSubscription, writing Program and Accepted straight through to it and raising
	/// change notices.
	/// </summary>
	public class ProgramSubscriptionViewModel : ViewModelBase
	{
		private ProgramSubscription programSubscription;
		private ICommand printCommand;

		public FileInfo Program
		{
			get { return programSubscription.Program; }
			set
			{
				programSubscription.Program = value;
				OnPropertyChanged("Program");
			}
		}

		public bool Accepted
		{
			get { return programSubscription.Accepted; }
			set
			{
				programSubscription.Accepted = value;
				OnPropertyChanged("Accepted");
			}
		}

		public ProgramSubscriptionViewModel(ProgramSubscription programSubscription)
		{
			if (programSubscription == null)
			{
				throw new ArgumentNullException("programSubscription");
			}

			this.programSubscription = programSubscription;
		}

		[CoverageExclude]
		public ICommand PrintCommand
		{
			get
			{
				// Created once on first access so bindings always get the same command instance.
				if (printCommand == null)
				{
					printCommand = new RelayCommand<RichTextBox>(Print);
				}

				return printCommand;
			}
		}


		[CoverageExclude]
		private void Print(RichTextBox webBrowser)
		{
			if (webBrowser == null)
			{
				throw new ArgumentNullException("webBrowser");
			}

			PrintDialog printDialog = new PrintDialog();

			if (printDialog.ShowDialog() == true)
			{
				// Prints the control as it is drawn on screen, so only the visible part is
				// printed.
				printDialog.PrintVisual(webBrowser, "Printing as visual");
			}
		}
	}
}
