/*
 * Backs a detail page for one content item. The constructor sets up the template selector and, in
 * the designer only, fills sample data. At runtime Init parses the navigation parameter, fetches
 * the item's common details through DetailCommonService and appends an intro group whose single
 * entry holds HTML built by GetHtml. GroupCollection is the shared state: View wraps it in a
 * grouped CollectionViewSource, so every group added to it shows up on the page.
 */
using System;
using System.Linq;
using System.Text;
using Windows.ApplicationModel;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace KTour.ViewModels
{
    using System.Collections.ObjectModel;
    using KTour.Common;
    using KTour.Models;
    using KTour.OpenAPI;
    using KTour.Selectors;

    public class DetailViewModel : BindableBase
    {
        #region Private Variables

        private DetailCommonModel detailCommon;
        private DetailSelector selector;
        private ObservableCollection<GroupModel<CodeModel>> groupCollection;
        /// <summary>
        /// Created lazily by View and then reused; it keeps the collection that GroupCollection
        /// held at first access, so replacing GroupCollection afterwards does not change what View
        /// shows.
        /// </summary>
        private CollectionViewSource viewSource;

        #endregion

        /// <summary>
        /// Set by Init from the first '|'-separated field of its parameter.
        /// </summary>
        public string ContentId { get; set; }

        /// <summary>
        /// Set by Init from the second '|'-separated field of its parameter.
        /// </summary>
        public string ContentTypeId { get; set; }

        #region Public Varialbes
        public DetailCommonModel DetailCommon
        {
            get
            {
                return this.detailCommon;
            }
            set
            {
                this.detailCommon = value;
                // Raising the change notification lets bindings pick up a new model, as Init does
                // once the service returns.
                OnPropertyChanged("DetailCommon");
            }
        }

        public DetailSelector Selector
        {
            get
            {
                return this.selector;
            }
            set
            {
                this.selector = value;
                OnPropertyChanged("Selector");
            }
        }

        public ObservableCollection<GroupModel<CodeModel>> GroupCollection
        {
            get
            {
                return this.groupCollection;
            }
            set
            {
                this.groupCollection = value;
                OnPropertyChanged("GroupCollection");
            }
        }

        public ICollectionView View
        {
            get
            {
                // The view is built on first read, so GroupCollection must already be set, which
                // the constructor does in both branches.
                if (this.viewSource == null)
                {
                    this.viewSource = new CollectionViewSource();
                    this.viewSource.Source = this.GroupCollection;
                    this.viewSource.IsSourceGrouped = true;
                    // Each group's entries are read from its Items property, so every group placed
                    // in GroupCollection must expose them there.
                    this.viewSource.ItemsPath = new PropertyPath("Items");
                }
                return this.viewSource.View;
            }
        }
        #endregion


        public DetailViewModel()
        {
            // The as casts leave a template null when its resource key is missing or is not a
            // DataTemplate; MapTemplate uses the same resource key as TextTemplate.
            this.Selector = new DetailSelector()
            {
                TextTemplate = Application.Current.Resources["DetailIntroItemTemplate"] as DataTemplate,
                PictureTemplate = Application.Current.Resources["DetailPictureItemTemplate"] as DataTemplate,
                MapTemplate = Application.Current.Resources["DetailIntroItemTemplate"] as DataTemplate
            };

            // Only the designer gets sample content, so the page can be laid out without network
            // data; at runtime the collection starts empty and Init fills it.
            if (DesignMode.DesignModeEnabled)
            {
                this.DetailCommon = new DetailCommonModel()
                {
                    ContentId = "1773871",
                    ContentTypeId = "15",
                    CreateTime = "20130102135037",
                    FirstImage = new Uri("http://tong.visitkorea.or.kr/cms/resource/08/1785108_image2_1.jpg"),
                    FirstImage2 = new Uri("http://tong.visitkorea.or.kr/cms/resource/08/1785108_image2_1.jpg"),
                    HomePage = "<a href=\"http://cpfestival.kr\" target=\"_blank\" title=\"청평눈썰매빙어축제 홈페이지로 이동\">http://cpfestival.kr</a>",
                    ModifiedTime = "modifiedtime",
                    Overview = "2013년 제1회를 맞이하는 '청평눈썰매빙어축제'는 무엇보다 저렴한 가격과 놀이시설로 관광객들이 부담없이 찾아 즐길 수 있으면 하는 마음으로 시작된 축제이다. 청평 눈썰매 빙어 축제장은 에코피아를 실천하는 북한강 자락의 청정 지역이다. 서울 춘간 전철과 춘천 고속도로로 인하여 30분대에 올 수 있으며 그 어느 곳 보다도 가까운 곳에 위치해 있어 접근성이 용이하다. 아름다운 산과 호수 그리고 북한강이 흐르는 고장 청평을 찾아주셔서 다채로운 겨울추억을 듬뿍 담아가시길 바란다.",
                    Title = "청평눈썰매빙어축제 2013",
                };

                // Sample groups use GroupCode "1" for intro text holding HTML and "2" for
                // pictures, where each entry's ValueString is an image address.
                this.GroupCollection = new ObservableCollection<GroupModel<CodeModel>>()
                {
                    new GroupModel<CodeModel>()
                    {
                        GroupCode = "1",
                        GroupName = "소개",
                        Items = new CommonILC<CodeModel>()
                        {
                            new CodeModel()
                            {
                                Code = "1",
                                ValueString = "<div><p><b>주최/주관</b></p><p>청평1리 청장년회, 청평눈썰매빙어축제 위원회/ Tel. 031-584-5909</p></div> <div><p><b>행사소개</b></p><p>2013년 제1회를 맞이하는 '청평눈썰매빙어축제'는 무엇보다 저렴한 가격과 놀이시설로 관광객들이 부담없이 찾아 즐길 수 있으면 하는 마음으로 시작된 축제이다. 청평 눈썰매 빙어 축제장은 에코피아를 실천하는 북한강 자락의 청정 지역이다. 서울 춘간 전철과 춘천 고속도로로 인하여 30분대에 올 수 있으며 그 어느 곳 보다도 가까운 곳에 위치해 있어 접근성이 용이하다. 아름다운 산과 호수 그리고 북한강이 흐르는 고장 청평을 찾아주셔서 다채로운 겨울추억을 듬뿍 담아가시길 바란다.</p></div> <div><p><b>행사내용</b></p><p>[축제 즐길거리] 빙어낚시 눈썰매 얼음썰매 (전통썰매) 사륜오토바이크 팽이치기 등 다양한 프로그램 및 부대시설</p></div> <div><p><b>행사소개</b></p><p>2013년 제1회를 맞이하는 '청평눈썰매빙어축제'는 무엇보다 저렴한 가격과 놀이시설로 관광객들이 부담없이 찾아 즐길 수 있으면 하는 마음으로 시작된 축제이다. 청평 눈썰매 빙어 축제장은 에코피아를 실천하는 북한강 자락의 청정 지역이다. 서울 춘간 전철과 춘천 고속도로로 인하여 30분대에 올 수 있으며 그 어느 곳 보다도 가까운 곳에 위치해 있어 접근성이 용이하다. 아름다운 산과 호수 그리고 북한강이 흐르는 고장 청평을 찾아주셔서 다채로운 겨울추억을 듬뿍 담아가시길 바란다.</p></div>"
                            }
                        }
                    },
                    new GroupModel<CodeModel>()
                    {
                        GroupCode = "2",
                        GroupName = "사진",
                        Items = new CommonILC<CodeModel>()
                        {
                            new CodeModel()
                            {
                                Code = "2",
                                Name = "사진셈플1",
                                ValueString = "http://tong.visitkorea.or.kr/cms/resource/09/1785109_image2_1.jpg"
                            },
                            new CodeModel()
                            {
                                Code = "2",
                                Name = "사진셈플2",
                                ValueString = "http://tong.visitkorea.or.kr/cms/resource/11/1785111_image2_1.jpg"
                            },
                            new CodeModel()
                            {
                                Code = "2",
                                Name = "사진셈플3",
                                ValueString = "http://tong.visitkorea.or.kr/cms/resource/12/1785112_image2_1.jpg"
                            },
                            new CodeModel()
                            {
                                Code = "2",
                                Name = "사진셈플4",
                                ValueString = "http://tong.visitkorea.or.kr/cms/resource/24/1785124_image2_1.jpg"
                            },
                            new CodeModel()
                            {
                                Code = "2",
                                Name = "사진셈플5",
                                ValueString = "http://tong.visitkorea.or.kr/cms/resource/26/1785126_image2_1.jpg"
                            },
                        }
                    }
                };
            }
            else
            {
                // Must not stay null at runtime, because Init adds to this collection and View
                // binds to it.
                this.GroupCollection = new ObservableCollection<GroupModel<CodeModel>>();
            }
        }

        /// <summary>
        /// Expects para to hold at least three '|'-separated fields: content id, content type id
        /// and title. For example, "100|15|Name" gives ContentId "100", ContentTypeId "15" and the
        /// title "Name". Fewer fields throw IndexOutOfRangeException before any request is sent.
        /// </summary>
        public async void Init(string para)
        {
            var splits = para.Split('|');
            this.ContentId = splits[0];
            this.ContentTypeId = splits[1];
            string Title = splits[2];

            DetailCommonService service = new DetailCommonService();
            // The whole parameter string is passed to the service, not only the id, and results
            // are read only after the awaited send completes.
            await service.Send(para);

            this.DetailCommon = service.ResultCollection.FirstOrDefault();
            // With no result, DetailCommon stays null and no group is added.
            if (this.DetailCommon == null) return;
            // The title taken from the parameter replaces any title the service returned.
            this.DetailCommon.Title = Title;

            GroupModel<CodeModel> model = new GroupModel<CodeModel>()
            {
                GroupCode = "1",
                GroupName = "소개",
                Items = new CommonILC<CodeModel>()
            };

            // Each section becomes one HTML block on its own line. Addr1 and Addr2 are joined with
            // nothing between them, so "A" and "B" give "AB".
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(this.GetHtml("행사소개", this.DetailCommon.Overview));
            sb.AppendLine(this.GetHtml("주소", this.DetailCommon.Addr1 + this.DetailCommon.Addr2));

            model.Items.Add(new CodeModel()
            {
                Code = "1",
                ValueString = sb.ToString()
            });

            System.Diagnostics.Debug.WriteLine("Init : " + para.ToString());
            // Adding to the existing ObservableCollection notifies the grouped view. Each call to
            // Init appends another intro group.
            this.GroupCollection.Add(model);
        }

        /// <summary>
        /// Wraps a heading and body in a div, e.g. Head "H" and Body "B" give
        /// &lt;div&gt;&lt;p&gt;&lt;b&gt;H&lt;/b&gt;&lt;/p&gt;&lt;p&gt;B&lt;/p&gt;&lt;/div&gt;. Both
        /// values are inserted as they are.
        /// </summary>
        private string GetHtml(string Head, string Body)
        {
            string html = string.Format("<div><p><b>{0}</b></p><p>{1}</p></div>", Head, Body);
            return html;
        }
    }
}
