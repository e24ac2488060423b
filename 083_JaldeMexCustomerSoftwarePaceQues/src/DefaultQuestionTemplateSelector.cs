using System;
using System.Windows;
using System.Windows.Controls;
using NCoverExclusions;
using JaldeMex.CustomerSoftware.IdqsFoundations.ContactManagement;
using JaldeMex.CustomerSoftware.PACE.CSProxyManagement;
using JaldeMex.CustomerSoftware.Pace.QuestionFormsGui.ViewModel;
using JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared;

namespace JaldeMex.CustomerSoftware.Pace.QuestionFormsGui
{
	/// <summary>
	/// Default question template selector
	/// </summary>
	[CoverageExclude]
	public class DefaultQuestionTemplateSelector : DataTemplateSelector
	{
		/// <summary>
		/// When overridden in a derived class, returns a <see cref="T:System.Windows.DataTemplate"/> based on custom logic.
		/// </summary>
		/// <param name="item">The data object for which to select the template.</param>
		/// <param name="container">The data-bound object.</param>
		/// <returns>
		/// Returns a <see cref="T:System.Windows.DataTemplate"/> or null. The default value is null.
		/// </returns>
		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			// Both must match: any other item or container gets a null template, which WPF treats
			// as no template chosen.
			var contentPresenter = container as ContentPresenter;
			var questionViewModel = item as QuestionViewModel;

			if (questionViewModel != null && contentPresenter != null)
			{
				DataTemplate dataTemplate = null;

				if (questionViewModel.ValueType == typeof(string))
				{
					dataTemplate = SelectStringTemplate(questionViewModel, contentPresenter);
				}
				else if (questionViewModel.ValueType == typeof(Logo))
				{
					// FindResource throws if the key is not found up the resource tree; the as
					// cast yields null only when the resource is not a DataTemplate.
					dataTemplate = contentPresenter.FindResource("questionLogoTemplate") as DataTemplate;
				}
				else if (questionViewModel.ValueType == typeof(ProgramSubscription))
				{
					dataTemplate = contentPresenter.FindResource("questionProgramSubscriptionTemplate") as DataTemplate;
				}
				else if (questionViewModel.ValueType == typeof(Person) && !questionViewModel.IsMultiValued)
				{
					dataTemplate = contentPresenter.FindResource("questionPersonTemplate") as DataTemplate;
				}
				else if (questionViewModel.ValueType == typeof(Company) && !questionViewModel.IsMultiValued)
				{
					dataTemplate = contentPresenter.FindResource("questionCompanyTemplate") as DataTemplate;
				}
				else if (questionViewModel.ValueType == typeof(ProxySettings) && !questionViewModel.IsMultiValued)
				{
					dataTemplate = contentPresenter.FindResource("questionProxySettingsTemplate") as DataTemplate;
				}
				else if (questionViewModel.ValueType == typeof(DateTime))
				{
					dataTemplate = contentPresenter.FindResource("questionDateTimeTemplate") as DataTemplate;
				}
				else
				{
					// Unknown value types are shown through the string templates.
					dataTemplate = SelectStringTemplate(questionViewModel, contentPresenter);
				}

				return dataTemplate;
			}

			return null;
		}

		/// <summary>
		/// Selects the string template.
		/// </summary>
		/// <param name="questionViewModel">The question view model.</param>
		/// <param name="contentPresenter">The content presenter.</param>
		/// <returns></returns>
		private DataTemplate SelectStringTemplate(QuestionViewModel questionViewModel, ContentPresenter contentPresenter)
		{
			if (questionViewModel == null)
			{
				throw new ArgumentNullException("questionViewModel");
			}

			if (contentPresenter == null)
			{
				throw new ArgumentNullException("contentPresenter");
			}

			// Comment field gets a special template
			if (string.Equals(questionViewModel.Id, QuestionFormsId.CommentsFieldId, StringComparison.OrdinalIgnoreCase))
			{
				return contentPresenter.FindResource("questionRichTextBoxTemplate") as DataTemplate;
			}

			if (!questionViewModel.IsMultiValued)
			{
				return SelectStringMonoTemplate(questionViewModel, contentPresenter);
			}

			return SelectStringMultiTemplate(contentPresenter);
		}

		/// <summary>
		/// Selects the string multi template.
		/// </summary>
		/// <param name="contentPresenter">The content presenter.</param>
		/// <returns></returns>
		private DataTemplate SelectStringMultiTemplate(ContentPresenter contentPresenter)
		{
			if (contentPresenter == null)
			{
				throw new ArgumentNullException("contentPresenter");
			}

			return contentPresenter.FindResource("questionMultiValuedMultiAvailableTemplate") as DataTemplate;
		}

		/// <summary>
		/// Selects the string mono template.
		/// </summary>
		/// <param name="questionViewModel">The question view model.</param>
		/// <param name="contentPresenter">The content presenter.</param>
		/// <returns></returns>
		private DataTemplate SelectStringMonoTemplate(QuestionViewModel questionViewModel, ContentPresenter contentPresenter)
		{
			if (questionViewModel == null)
			{
				throw new ArgumentNullException("questionViewModel");
			}

			if (contentPresenter == null)
			{
				throw new ArgumentNullException("contentPresenter");
			}


			// More than one available value means a pick list; with zero or one value the field is
			// free text, editable unless read-only.
			if (questionViewModel.AvailableValues.Count > 1)
			{
				return contentPresenter.FindResource("questionMonoValuedMultiAvailableTemplate") as DataTemplate;
			}

			if (!questionViewModel.IsReadOnly)
			{
				return contentPresenter.FindResource("questionTextBoxTemplate") as DataTemplate;
			}

			// Read-only only matters when there is at most one available value.
			return contentPresenter.FindResource("questionReadOnlyTextBoxTemplate") as DataTemplate;
		}
	}
}
