/*
 * Builds the month entries the festival picker binds to, each a CodeModel whose Name is a dotted
 * year-month label and whose ValueString is the first day of that month as an eight-digit date. At
 * run time the list starts at the current month; in the designer it is filled with fixed sample
 * months instead. Both properties only store their field and raise no change notification, so the
 * list is fully built in the constructor before any binding reads it.
 */
using KTour.Common;
using KTour.Models;
using System;
using System.Collections;
using System.Collections.Generic;
using Windows.ApplicationModel;
using Windows.UI.Xaml.Navigation;

namespace KTour.UserControls
{
    public class FestivalUCViewModel : BindableBase
    {
        private IList<CodeModel> fCodeList;
        /// <summary>
        /// Assigning a new list after binding does not update the view, because the setter raises
        /// no notification.
        /// </summary>
        public IList<CodeModel> CodeList 
        {
            get
            {
                return this.fCodeList;
            }
            set
            {
                this.fCodeList = value;
            }
        }
        private CodeModel fSelectedItem;
        public CodeModel SelectedItem 
        { 
            get
            {
                return this.fSelectedItem;
            }
            set
            {
                this.fSelectedItem = value;
            }
        }
        public FestivalUCViewModel()
        {
            CodeList = new List<CodeModel>();

            if (!DesignMode.DesignModeEnabled)
            {
                // Twenty entries, from the current month (i = 0) through nineteen months ahead.
                for (int i = 0; i < 20; i++)
                {
                    // AddMonths clamps the day when the target month is shorter, but only year and
                    // month are used below, so the day never matters.
                    DateTime fCurDate = DateTime.Now.AddMonths(i);
                    String fCurDateTxt = fCurDate.ToString("yyyy.MM");
                    // Appending "01" turns the month into its first day, matching the designer
                    // samples where "2013.02" pairs with "20130201".
                    String fFirstDayTxt = fCurDate.ToString("yyyyMM") + "01";
                    // Code is the zero-based month offset, so run-time codes start at "0".
                    CodeList.Add(new CodeModel()
                    {
                        Code = i.ToString(),
                        Name = fCurDateTxt,
                        ValueString = fFirstDayTxt,
                    });
                }
            }
            else
            { 
                // The designer samples number their Code from "1" rather than "0", unlike the
                // run-time entries, and list ten fixed months.
                CodeList.Add(new CodeModel()
                {
                    Code = "1",
                    Name = "2013.02",
                    ValueString = "20130201",
                });
                CodeList.Add(new CodeModel()
                {
                    Code = "2",
                    Name = "2013.03",
                    ValueString = "20130301",
                });
                CodeList.Add(new CodeModel()
                {
                    Code = "3",
                    Name = "2013.04",
                    ValueString = "20130401",
                });
                CodeList.Add(new CodeModel()
                {
                    Code = "4",
                    Name = "2013.05",
                    ValueString = "20130501",
                });
                CodeList.Add(new CodeModel()
                {
                    Code = "5",
                    Name = "2013.06",
                    ValueString = "20130601",
                });
                CodeList.Add(new CodeModel()
                {
                    Code = "6",
                    Name = "2013.07",
                    ValueString = "20130701",
                });
                CodeList.Add(new CodeModel()
                {
                    Code = "7",
                    Name = "2013.08",
                    ValueString = "20130801",
                });
                CodeList.Add(new CodeModel()
                {
                    Code = "8",
                    Name = "2013.09",
                    ValueString = "20130901",
                });
                CodeList.Add(new CodeModel()
                {
                    Code = "9",
                    Name = "2013.10",
                    ValueString = "20131001",
                });
                CodeList.Add(new CodeModel()
                {
                    Code = "10",
                    Name = "2013.11",
                    ValueString = "20131101",
                });
            }
        }
    }
}
