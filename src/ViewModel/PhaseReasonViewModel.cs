/*
 * Fills an observable list with the description text of each PhaseReason enum value when
 * constructed, and exposes the chosen string through a bindable SelectedPhaseReason property. The
 * OK command does not read the selection; it only raises OnOkCommandRaised for subscribers.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using FensaNix.Commands;
using FensaNix.Helpers;
using static FensaNix.Helpers.Enums;
using FensaNix.Model;

namespace FensaNix.ViewModel
{
    public class PhaseReasonViewModel : ViewModelBase
    {
        /// <summary>
        /// On Ok CLick
        /// </summary>
        /// <returns></returns>
        public delegate String OkEventRaiser();

        /// <summary>
        /// Created by OkCommand on first access and reused after that.
        /// </summary>
        private ICommand _okCommand;
        /// <summary>
        /// Initialized at declaration so LoadPhaseReasons can add to it from the constructor.
        /// </summary>
        private ObservableCollection<string> _phaseReasons = new ObservableCollection<string>();
        private string _selectedPhaseReason;

        public PhaseReasonViewModel()
        {
            LoadPhaseReasons();
        }

        public ObservableCollection<string> PhaseReasons
        {
            get => _phaseReasons;
            set
            {
                // Only replacing the whole collection raises this notification; added items notify
                // through the collection itself.
                _phaseReasons = value;
                OnPropertyChanged(nameof(PhaseReasons));
            }
        }

        /// <summary>
        ///     Selected Phase reason
        /// </summary>
        public string SelectedPhaseReason
        {
            get => _selectedPhaseReason;
            set
            {
                _selectedPhaseReason = value;
                OnPropertyChanged("SelectedPhaseReason");
            }
        }

        /// <summary>
        ///     Get the Ok button click command
        /// </summary>
        public ICommand OkCommand => _okCommand ?? (_okCommand = new CommandHandler(OkAction, true));

        /// <summary>
        ///     Raise event OK
        /// </summary>
        public event OkEventRaiser OnOkCommandRaised;

        private void OkAction()
        {
            // The string returned by the handlers is discarded, and with no subscribers a click
            // does nothing.
            OnOkCommandRaised?.Invoke();
        }

        /// <summary>
        ///     Load Phase Reasons
        /// </summary>
        private void LoadPhaseReasons()
        {
            // Enum.GetValues returns values sorted by their underlying numbers, so the list
            // follows that order.
            var allReasons = Enum.GetValues(typeof(PhaseReason)).Cast<PhaseReason>();
            foreach (var reason in allReasons)
            {
                // The list holds description text rather than enum values.
                var phase = EnumHelper.GetEnumDescription(reason);
                PhaseReasons.Add(phase);
            }
        }
    }
}
