/*
 * Builds the grouped festival list that a page binds to, from FestivalModel items fetched through
 * FestivalService. Init fills two groups once, ItemClick loads the next page into a group or opens
 * the detail page, and SearchCommand adds or removes a search-result group after a popup closes.
 * All three share one FestivalService: they set Arrange, NumOfRows and PageNo, await Send, then
 * read ResultCollection, PageNo and TotalPage, so a request started before another finishes can
 * overwrite its settings. Paging state travels inside a trailing "MoreData" item: Cat1 holds the
 * group code, Cat2 the rows per page, Cat3 the next page number.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using KTour.Common;
using KTour.Models;
using KTour.OpenAPI;
using KTour.Selectors;
using KTour.UserControls;
using KTour.Views;
using Windows.ApplicationModel;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;

namespace KTour.ViewModels
{
    public class FestivalViewModel : BindableBase
    {
        public FestivalViewModel()
        {
            // The service is created before anything else because Init, ItemClick and
            // SearchCommand all read and write its paging settings.
            FestivalS = new FestivalService();
            GroupCollection = new ObservableCollection<GroupModel<FestivalModel>>();

            // In design mode two sample groups share one item list and the selector is built here;
            // at run time Init builds the selector and the groups.
            if (DesignMode.DesignModeEnabled)
            {
                var items = new CommonILC<FestivalModel>();

                foreach (var item in Design.DesignData.FestivalCollection())
                    items.Add(item);

                GroupCollection.Add(new GroupModel<FestivalModel>() { GroupName = "인기 행사", Items = items });
                GroupCollection.Add(new GroupModel<FestivalModel>() { GroupName = "최신 행사", Items = items });

                Selector = new MoreDataSelector()
                {
                    DefaultTemplate = Application.Current.Resources["FestivallItemTemplate"] as DataTemplate,
                    MoreDataTemplate = Application.Current.Resources["MoreFestivallItemTemplate"] as DataTemplate,
                };
            }
        }

        MoreDataSelector selector;
        ObservableCollection<GroupModel<FestivalModel>> groupCollection;
        CollectionViewSource viewSource;

        DelegateCommand searchCommand;

        FestivalService festivalService;

        public FestivalService FestivalS
        {
            get { return festivalService; }
            set { festivalService = value; }
        }
        public MoreDataSelector Selector
        {
            get { return selector; }
            set
            {
                selector = value;
                OnPropertyChanged("Selector");
            }
        }
        public ObservableCollection<GroupModel<FestivalModel>> GroupCollection
        {
            get { return groupCollection; }
            set
            {
                groupCollection = value;
                OnPropertyChanged("GroupCollection");
            }
        }
        /// <summary>
        /// The CollectionViewSource is made on first read and keeps the collection instance it saw
        /// then, so setting GroupCollection afterwards does not change this view; edit the existing
        /// collection instead. IsSourceGrouped with ItemsPath "Items" makes each GroupModel a group
        /// whose Items are its entries.
        /// </summary>
        public ICollectionView View
        {
            get
            {
                if (viewSource == null)
                {
                    viewSource = new CollectionViewSource();
                    viewSource.Source = GroupCollection;
                    viewSource.IsSourceGrouped = true;
                    viewSource.ItemsPath = new PropertyPath("Items");
                }
                return viewSource.View;
            }
        }

        /// <summary>
        /// 페이지 로딩
        /// </summary>
        public async Task Init()
        {
            ViewModelLocator locator = Application.Current.Resources["Locator"] as ViewModelLocator;
            if (Selector == null)
            {
                Selector = new MoreDataSelector()
                {
                    DefaultTemplate = Application.Current.Resources["FestivallItemTemplate"] as DataTemplate,
                    MoreDataTemplate = Application.Current.Resources["MoreFestivallItemTemplate"] as DataTemplate,
                };
            }
            // Groups load only while the collection is empty, so calling Init again does not fetch
            // twice or add duplicate groups.
            if (GroupCollection.Count == 0)
            {
                //인기 행사 가져오기
                FestivalS.Arrange = "B";
                FestivalS.NumOfRows = 7;
                FestivalS.PageNo = 1;
                // Send gets today's date as an eight-digit year-month-day string.
                await FestivalS.Send(DateTime.Now.ToString("yyyyMMdd"));

                var items = new CommonILC<FestivalModel>();
                foreach (var item in FestivalS.ResultCollection) items.Add(item);
                // A placeholder is appended only when pages remain: with PageNo 1 and TotalPage 3
                // its Title is "1 / 3" and Cat3 is "2"; with TotalPage 1 none is added.
                if (FestivalS.TotalPage > FestivalS.PageNo)
                    items.Add(new FestivalModel()
                    {
                        ContentId = "MoreData",
                        Title = string.Format("{0} / {1}", FestivalS.PageNo, FestivalS.TotalPage),
                        Cat1 = FestivalS.Arrange,
                        Cat2 = FestivalS.NumOfRows.ToString(),
                        Cat3 = (FestivalS.PageNo + 1).ToString(),
                    });

                GroupCollection.Add(new GroupModel<FestivalModel>()
                {
                    GroupCode = "B",
                    GroupName = "인기 행사",
                    Items = items,
                });

                //최신 행사 가져오기
                FestivalS.Arrange = "C";
                // The second group asks for 19 rows per page, where the first asked for 7.
                FestivalS.NumOfRows = 19;
                FestivalS.PageNo = 1;
                await FestivalS.Send(DateTime.Now.ToString("yyyyMMdd"));

                // A new list is needed here; reusing the first group's list would put both groups'
                // items in one collection.
                items = new CommonILC<FestivalModel>();
                foreach (var item in FestivalS.ResultCollection) items.Add(item);
                if (FestivalS.TotalPage > FestivalS.PageNo)
                    items.Add(new FestivalModel()
                    {
                        ContentId = "MoreData",
                        Title = string.Format("{0} / {1}", FestivalS.PageNo, FestivalS.TotalPage),
                        Cat1 = FestivalS.Arrange,
                        Cat2 = FestivalS.NumOfRows.ToString(),
                        Cat3 = (FestivalS.PageNo + 1).ToString(),
                    });

                GroupCollection.Add(new GroupModel<FestivalModel>()
                {
                    GroupCode = "C",
                    GroupName = "최신 행사",
                    Items = items,
                });
            }
        }

        /// <summary>
        /// 아이템 선택시 
        /// </summary>
        public async void ItemClick(object item)
        {
            if (item is FestivalModel)
            {
                var model = item as FestivalModel;
                // A placeholder loads more items in place; any other item opens DetailView with
                // ContentId, ContentTypeId and Title joined by "|" as the navigation parameter.
                if (model.ContentId == "MoreData")
                {
                    //더보기 항목 체크에 따른 행사 정보 조회
                    FestivalS.Arrange = model.Cat1;
                    FestivalS.NumOfRows = Convert.ToInt32(model.Cat2);
                    // The paging settings come from the placeholder, so the request continues the
                    // page sequence of the group that holds it.
                    FestivalS.PageNo = Convert.ToInt32(model.Cat3);
                    await FestivalS.Send(null);

                    // The placeholder's Cat1 equals its group's GroupCode because every
                    // placeholder takes Cat1 from Arrange, which is the same value used as the
                    // group's code.
                    var group = GroupCollection.FirstOrDefault(p => p.GroupCode == model.Cat1);
                    // The clicked placeholder is always the last entry, so removing the last item
                    // drops it before the new page is appended.
                    group.Items.RemoveAt(group.Items.Count - 1);

                    foreach (var item_i in FestivalS.ResultCollection)
                        group.Items.Add(item_i);

                    // A fresh placeholder follows the new page only while pages remain: after
                    // loading page 2 of 3 it reads "2 / 3" with Cat3 "3"; after page 3 none is
                    // added.
                    if (FestivalS.TotalPage > FestivalS.PageNo)
                        group.Items.Add(new FestivalModel()
                        {
                            ContentId = "MoreData",
                            Title = string.Format("{0} / {1}", FestivalS.PageNo, FestivalS.TotalPage),
                            Cat1 = FestivalS.Arrange,
                            Cat2 = FestivalS.NumOfRows.ToString(),
                            Cat3 = (FestivalS.PageNo + 1).ToString(),
                        });
                }
                else
                {
                    //상세 행사 정보로 페이지 전환
                    Functions.NavigationPage(typeof(DetailView),
                        string.Concat(model.ContentId, "|", model.ContentTypeId, "|", model.Title));
                }
            }
        }

        public DelegateCommand SearchCommand
        {
            get
            {
                // The command is built once and cached; each run opens a new popup and attaches
                // its own Closed handler.
                return searchCommand ?? (searchCommand = new DelegateCommand((args) =>
                {
                    Popup popup = Functions.OpenPopupElement(typeof(FestivalUC), args as FrameworkElement);

                    popup.Closed += async (s, e) =>
                    {
                        ViewModelLocator locator = Application.Current.Resources["Locator"] as ViewModelLocator;
                        // The popup result is read when the popup closes. A selection runs a
                        // search, and no selection removes any earlier search group.
                        if (locator.FestivalUCVM.SelectedItem != null)
                        {
                            FestivalS.Arrange = "A";
                            FestivalS.NumOfRows = 19;
                            FestivalS.PageNo = 1;
                            // The selection's ValueString is passed to Send, and this group uses
                            // Arrange "A" with 19 rows per page.
                            await FestivalS.Send(locator.FestivalUCVM.SelectedItem.ValueString);

                            // Removing the old "A" group first keeps at most one search group in
                            // the list.
                            var exists = GroupCollection.FirstOrDefault(p => p.GroupCode == "A");
                            if (exists!=null) GroupCollection.Remove(exists);

                            var items = new CommonILC<FestivalModel>();
                            // Only this first page is sorted by EventStartDate, newest first;
                            // pages loaded later through ItemClick are appended in the order Send
                            // returns them.
                            foreach (var item in FestivalS.ResultCollection.OrderByDescending(p => p.EventStartDate))
                                items.Add(item);

                            if (locator.FestivalUCVM.SelectedItem != null && FestivalS.TotalPage > FestivalS.PageNo)
                                items.Add(new FestivalModel()
                                {
                                    ContentId = "MoreData",
                                    Title = string.Format("{0} / {1}", FestivalS.PageNo, FestivalS.TotalPage),
                                    Cat1 = FestivalS.Arrange,
                                    Cat2 = FestivalS.NumOfRows.ToString(),
                                    Cat3 = (FestivalS.PageNo + 1).ToString(),
                                });

                            // Inserting at index 0 shows the search group above the "B" and "C"
                            // groups, and its name is the selection's Name plus " 행사".
                            GroupCollection.Insert(0, new GroupModel<FestivalModel>()
                            {
                                GroupCode = FestivalS.Arrange,
                                GroupName = locator.FestivalUCVM.SelectedItem.Name + " 행사",
                                Items = items,
                            });
                        }
                        else
                        {
                            // ToList copies the matches first, so removing items does not change
                            // the collection while it is being enumerated.
                            foreach (var item in GroupCollection.Where(p => p.GroupCode == "A").ToList())
                                GroupCollection.Remove(item);
                        }
                    };
                }));
            }
        }
    }
}
