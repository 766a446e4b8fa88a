#pragma warning disable 1591
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemAttribute(typeof(AspNetCoreGeneratedDocument.Views_RatingForClint_RatingForClint), @"mvc.1.0.view", @"/Views/RatingForClint/RatingForClint.cshtml")]

namespace AspNetCoreGeneratedDocument
{
    #line default
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
    using global::Microsoft.AspNetCore.Mvc.ModelBinding.Validation;

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/RatingForClint/RatingForClint.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_RatingForClint_RatingForClint : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<WaterProject.Models.RatingViewModel>
    {
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("ratings-form"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("method", "post", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper;
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            Layout = null;
            WriteLiteral("<div class=\"container\">\r\n    <h1 class=\"main-title\">تقييم العملاء</h1>\r\n\r\n");
            WriteLiteral("\r\n");
            ViewData["Title"] = "Rating For Clint";
            WriteLiteral("\r\n");
            if (Model.Evaluations != null && Model.Evaluations.Any())
            {
            WriteLiteral("        ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("form", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "1c968540a47d240578b4b289e9d81e116e722601381f49403602baeb1ca26ad05009", async() => {
                WriteLiteral("\r\n        ");
                Write(Html.AntiForgeryToken());
                WriteLiteral(@"
        <!-- حقل مخفي لـ NationalId -->
        <input type=""hidden"" id=""nationalId""");
                BeginWriteAttribute("value", " value=\"", 414, "\"", 439, 1);
                WriteAttributeValue("", 422, Model.NationalId, 422, 17, false);
                EndWriteAttribute();
                WriteLiteral(" />\r\n\r\n        <div class=\"evaluations\">\r\n");
                foreach (var evaluation in Model.Evaluations)
                {
                WriteLiteral("                <div class=\"evaluation-card\">\r\n                    <h2 class=\"evaluation-title\">");
                Write(evaluation.Title);
                WriteLiteral("</h2>\r\n\r\n");
                if (evaluation.Questions != null && evaluation.Questions.Any())
                {
                WriteLiteral("                        <ul class=\"questions-list\">\r\n");
                foreach (var question in evaluation.Questions)
                {
                WriteLiteral("                                <li class=\"question-item\">\r\n                                    <p class=\"question-text\">");
                Write(question.Text);
                WriteLiteral("</p>\r\n\r\n                                    <!-- نجوم التقييم -->\r\n                                    <div class=\"rating\">\r\n                                        <input type=\"radio\"");
                BeginWriteAttribute("id", " id=\"", 1268, "\"", 1291, 2);
                WriteAttributeValue("", 1273, "star5-", 1273, 6, true);
                WriteAttributeValue("", 1279, question.Id, 1279, 12, false);
                EndWriteAttribute();
                BeginWriteAttribute("name", " name=\"", 1292, "\"", 1331, 3);
                WriteAttributeValue("", 1299, "Ratings[", 1299, 8, true);
                WriteAttributeValue("", 1307, question.Id, 1307, 12, false);
                WriteAttributeValue("", 1319, "].RateOfStar", 1319, 12, true);
                EndWriteAttribute();
                WriteLiteral(" value=\"5\" />\r\n                                        <label");
                BeginWriteAttribute("for", " for=\"", 1393, "\"", 1417, 2);
                WriteAttributeValue("", 1399, "star5-", 1399, 6, true);
                WriteAttributeValue("", 1405, question.Id, 1405, 12, false);
                EndWriteAttribute();
                WriteLiteral(" title=\"ممتاز\">☆</label>\r\n                                        <input type=\"radio\"");
                BeginWriteAttribute("id", " id=\"", 1503, "\"", 1526, 2);
                WriteAttributeValue("", 1508, "star4-", 1508, 6, true);
                WriteAttributeValue("", 1514, question.Id, 1514, 12, false);
                EndWriteAttribute();
                BeginWriteAttribute("name", " name=\"", 1527, "\"", 1566, 3);
                WriteAttributeValue("", 1534, "Ratings[", 1534, 8, true);
                WriteAttributeValue("", 1542, question.Id, 1542, 12, false);
                WriteAttributeValue("", 1554, "].RateOfStar", 1554, 12, true);
                EndWriteAttribute();
                WriteLiteral(" value=\"4\" />\r\n                                        <label");
                BeginWriteAttribute("for", " for=\"", 1628, "\"", 1652, 2);
                WriteAttributeValue("", 1634, "star4-", 1634, 6, true);
                WriteAttributeValue("", 1640, question.Id, 1640, 12, false);
                EndWriteAttribute();
                WriteLiteral(" title=\"جيد جدًا\">☆</label>\r\n                                        <input type=\"radio\"");
                BeginWriteAttribute("id", " id=\"", 1741, "\"", 1764, 2);
                WriteAttributeValue("", 1746, "star3-", 1746, 6, true);
                WriteAttributeValue("", 1752, question.Id, 1752, 12, false);
                EndWriteAttribute();
                BeginWriteAttribute("name", " name=\"", 1765, "\"", 1804, 3);
                WriteAttributeValue("", 1772, "Ratings[", 1772, 8, true);
                WriteAttributeValue("", 1780, question.Id, 1780, 12, false);
                WriteAttributeValue("", 1792, "].RateOfStar", 1792, 12, true);
                EndWriteAttribute();
                WriteLiteral(" value=\"3\" />\r\n                                        <label");
                BeginWriteAttribute("for", " for=\"", 1866, "\"", 1890, 2);
                WriteAttributeValue("", 1872, "star3-", 1872, 6, true);
                WriteAttributeValue("", 1878, question.Id, 1878, 12, false);
                EndWriteAttribute();
                WriteLiteral(" title=\"جيد\">☆</label>\r\n                                        <input type=\"radio\"");
                BeginWriteAttribute("id", " id=\"", 1974, "\"", 1997, 2);
                WriteAttributeValue("", 1979, "star2-", 1979, 6, true);
                WriteAttributeValue("", 1985, question.Id, 1985, 12, false);
                EndWriteAttribute();
                BeginWriteAttribute("name", " name=\"", 1998, "\"", 2037, 3);
                WriteAttributeValue("", 2005, "Ratings[", 2005, 8, true);
                WriteAttributeValue("", 2013, question.Id, 2013, 12, false);
                WriteAttributeValue("", 2025, "].RateOfStar", 2025, 12, true);
                EndWriteAttribute();
                WriteLiteral(" value=\"2\" />\r\n                                        <label");
                BeginWriteAttribute("for", " for=\"", 2099, "\"", 2123, 2);
                WriteAttributeValue("", 2105, "star2-", 2105, 6, true);
                WriteAttributeValue("", 2111, question.Id, 2111, 12, false);
                EndWriteAttribute();
                WriteLiteral(" title=\"متوسط\">☆</label>\r\n                                        <input type=\"radio\"");
                BeginWriteAttribute("id", " id=\"", 2209, "\"", 2232, 2);
                WriteAttributeValue("", 2214, "star1-", 2214, 6, true);
                WriteAttributeValue("", 2220, question.Id, 2220, 12, false);
                EndWriteAttribute();
                BeginWriteAttribute("name", " name=\"", 2233, "\"", 2272, 3);
                WriteAttributeValue("", 2240, "Ratings[", 2240, 8, true);
                WriteAttributeValue("", 2248, question.Id, 2248, 12, false);
                WriteAttributeValue("", 2260, "].RateOfStar", 2260, 12, true);
                EndWriteAttribute();
                WriteLiteral(" value=\"1\" />\r\n                                        <label");
                BeginWriteAttribute("for", " for=\"", 2334, "\"", 2358, 2);
                WriteAttributeValue("", 2340, "star1-", 2340, 6, true);
                WriteAttributeValue("", 2346, question.Id, 2346, 12, false);
                EndWriteAttribute();
                WriteLiteral(" title=\"ضعيف\">☆</label>\r\n                                    </div>\r\n\r\n                                    <!-- ملاحظة -->\r\n                                    <textarea style=\"font-size: 16px;\"");
                BeginWriteAttribute("name", " name=\"", 2553, "\"", 2586, 3);
                WriteAttributeValue("", 2560, "Ratings[", 2560, 8, true);
                WriteAttributeValue("", 2568, question.Id, 2568, 12, false);
                WriteAttributeValue("", 2580, "].Note", 2580, 6, true);
                EndWriteAttribute();
                WriteLiteral(" class=\"note-input\" placeholder=\"أدخل ملاحظتك هنا...\" rows=\"2\"></textarea>\r\n                                </li>\r\n");
                }
                WriteLiteral("                        </ul>\r\n");
                }
                else
                {
                WriteLiteral("                        <p class=\"no-questions\">لا توجد أسئلة مرتبطة بهذا التقييم.</p>\r\n");
                }
                WriteLiteral("                </div>\r\n");
                }
                WriteLiteral(@"        </div>
        <div class=""text-center"">
            <button type=""submit"" class=""btn btn-primary mt-3"" >قيمنا</button>
        </div>
        <div class=""notification-container""></div>
    ");
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper.Method = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n");
            }
            else
            {
            WriteLiteral("    <p class=\"no-evaluations\">لا توجد تقييمات متاحة حالياً.</p>\r\n");
            }
            WriteLiteral(@"
</div>


<style>
    .notification-container {
        position: fixed;
        top: 20px;
        right: 20px;
        z-index: 1000;
    }

    .notification {
        padding: 15px;
        margin-bottom: 10px;
        border-radius: 5px;
        color: #fff;
        opacity: 0.9;
        transition: opacity 0.5s ease;
    }

        .notification.success {
            background-color: #4CAF50;
        }

        .notification.error {
            background-color: #f44336;
        }

        .notification.show {
            opacity: 1;
        }

    .note-input {
        height: 80px;
        width: 90%;
        margin-top: 15px;
        padding: 10px;
        font-size: 1em;
        border: 3px solid #ddd;
        border-radius: 11px;
        resize: none;
        box-sizing: border-box;
    }

    .notification {
        position: fixed;
        top: 20px;
        right: 20px;
        background-color: #28a745;
        color: white;
        padding: 15px 20px;
        border-radius: 5px;
        box-shadow: 0 4px 6px rgba(0, 0, 0, 0.1);
        font-size: 1em;
        z-index: 1000;
        display: none;
        opacity: 0;
        transition: opacity 0.5s ease, transform 0.5s ease;
        transform: translateX(100%);
    }

        .notification.show {
            display: block;
            opacity: 1;
            transform: translateX(0);
        }

    body {
        font-family: 'Arial', sans-serif;
        direction: rtl;
        text-align: center;
    }

    .container {
        max-width: 900px;
        margin: 20px auto;
        padding: 20px;
        background-color: #ffffff;
        box-shadow: 0 4px 6px rgba(0, 0, 0, 0.1);
        border-radius: 10px;
    }

    .main-title {
        font-size: 2.5em;
        color: #333;
        margin-bottom: 30px;
        border-bottom: 2px solid #ddd;
        padding-bottom: 10px;
    }

    .evaluation-card {
        background-color: #ffffff;
        border: 1px solid #ddd;
        border-radius: 10px;
        padding: 20px;
        box-shadow: 0 4px 6px rgba(0, 0, 0, 0.1);
        margin-bottom: 20px;
    }

    .evaluation-title {
        font-size: 1.8em;
        color: #555;
        margin-bottom: 15px;
    }

    .questions-list {
        list-style-type: none;
        padding: 0;
        margin: 0;
    }

    .question-item {
        margin-bottom: 20px;
        padding: 10px;
        border-bottom: 1px solid #eee;
    }

    .rating {
        direction: rtl;
        display: inline-flex;
        flex-direction: row-reverse;
        gap: 5px;
        font-size: 2em;
    }

        .rating input {
            display: none;
        }

        .rating label {
            color: gray;
            cursor: pointer;
            transition: color 0.3s ease-in-out;
        }

            .rating label:hover,
            .rating label:hover ~ label {
                color: gold;
            }

        .rating input:checked ~ label {
            color: gold;
        }

    .btn {
        font-size: 1em;
        padding: 10px 20px;
        border-radius: 5px;
        border: none;
        cursor: not-allowed;
        background-color: #aaa;
        color: white;
        transition: all 0.3s ease;
    }


    .btn-primary {
        background-color: #007bff;
    }

        .btn-primary:enabled {
            cursor: pointer;
            background-color: #28a745;
        }
</style>






<script>
    document.addEventListener('DOMContentLoaded', function () {
        const form = document.getElementById('ratings-form');
        const notificationContainer = document.querySelector('.notification-container');
        const nationalId = document.getElementById('nationalId').value; // جمع NationalId من الحقل المخفي
        const antiForgeryToken = document.querySelector('input[name=""__RequestVerificationToken""]').value;

        form.addEventListener('submit', async function (event) {
            event.preventDefault(); // منع الإرسال الافتراضي للنموذج

            // جمع البيانات من النموذج
            const formData = new FormData(form);
            const ratings = [];

            // افتراض أن أسماء الحقول تتبع نمط Ratings[QuestionId].Field
            formData.forEach((value, key) => {
                const match = key.match(/Ratings\[(\d+)\]\.(\w+)/);
                if (match) {
                    const questionId = parseInt(match[1]);
                    const field = match[2];
                    let rating = ratings.find(r => r.QuestionId === questionId);
                    if (!rating) {
                        rating = { QuestionId: questionId };
                        ratings.push(rating);
                    }
                    if (field === 'RateOfStar') {
                        rating.RateOfStar = parseInt(value);
                    } else if (field === 'Note') {
                        rating.Note = value;
                    }
                }
            });

            // التحقق من أن كل سؤال تم تقييمه
            const totalQuestions = document.querySelectorAll('.question-item').length;
            const allRated = ratings.length === totalQuestions && ratings.e");
            WriteLiteral(@"very(r => r.RateOfStar);
            if (!allRated) {
                showNotification('يرجى تقييم جميع الأسئلة قبل الإرسال.', 'error');
                return;
            }

            // بناء بيانات التقييم مع NationalId
            const ratingData = {
                NationalId: nationalId,
                Ratings: ratings
            };

            try {
                const saveRatingsUrl = `/RatingForClint/SaveRatings`; // تأكد من أن الـ Route صحيح

                const response = await fetch(saveRatingsUrl, {
                    method: 'POST',
                    headers: {
                        'Content-Type': 'application/json',
                        'RequestVerificationToken': antiForgeryToken
                    },
                    body: JSON.stringify(ratingData)
                });

                if (response.ok) {
                    const result = await response.json();
                    showNotification(result.message, 'success');

                    // إعادة التوجيه إلى صفحة ""الهوم"" بعد نجاح العملية
                    setTimeout(() => {
                        window.location.href = '/'; // التوجيه إلى صفحة الهوم
                    }, 1000); // تأخير بسيط لعرض رسالة النجاح قبل التوجيه
            ");
            WriteLiteral(@"    } else {
                    const error = await response.json();
                    showNotification(`خطأ: ${error.message}`, 'error');

                    // إعادة التوجيه إلى صفحة ""الهوم"" حتى لو حدث خطأ
                    setTimeout(() => {
                        window.location.href = '/'; // التوجيه إلى صفحة الهوم
                    }, 3000); // تأخير بسيط لعرض رسالة الخطأ قبل التوجيه
                }
            } catch (error) {
                showNotification('حدث خطأ أثناء حفظ التقييم.', 'error');

                // إعادة التوجيه إلى صفحة ""الهوم"" في حال حدوث خطأ
                setTimeout(() => {
                    window.location.href = '/'; // التوجيه إلى صفحة الهوم
                }, 3000); // تأخير بسيط لعرض رسالة الخطأ قبل التوجيه
            }
        });

        // دالة عرض الرسالة
        function showNotification(message, type) {
            const notification = document.createElement('div');
            notification.classList.add('notification', type === 'success' ? 'success' : 'error', 'show');
            notification.textContent = message;
            notificationContainer.appendChild(notification);

            // إخفاء الرسالة بعد 3 ثوانٍ
            setTimeout(() => {
                notification.remove();
            }, 3000);
        }
    });

        function showNotification(message, type = 'success') {
        const notificationContainer = document.querySelector('.notification-container');

        // إنشاء عنصر الإشعار
        const notification = document.createElement('div');
        notification.classList.add('notification', type);
        notification.textContent = message;

        // إضافة الإشعار للحاوية
        notificationContainer.appendChild(notification);

        // إزالة الإشعار بعد 3 ثوانٍ
        setTimeout(() => {
            notification.remove();
        }, 3000);
    }

</script>
");
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<WaterProject.Models.RatingViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
