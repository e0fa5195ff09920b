using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Maticsoft.DBUtility;
using Xunit;

namespace Tests
{
    /// <summary>The survey (vote/index.aspx and the admin Diaocha pages) through Maticsoft.BLL against the SQL Server stand-in.</summary>
    [Collection("SqlServer")]
    public class VoteTests
    {
        public VoteTests(SqlServerFixture server)
        {
            Ensure("vote_question", "id int identity(1,1) primary key, Title nvarchar(255), Type varchar(20), is_show int, [order] int");
            Ensure("vote_options", "id int identity(1,1) primary key, question_id int, name nvarchar(255), is_br int, is_input int, is_show int, [order] int");
            Ensure("vote_feedback_question", "id int identity(1,1) primary key, feedback_id int, question_id int, options_id int");
        }

        /// <summary>Creates a table the site's schema has, when this run's database lacks it.</summary>
        internal static void Ensure(string table, string columns)
        {
            try { DbHelperSQL.Query("select count(*) from " + table); }
            catch (SqlException) { DbHelperSQL.ExecuteSql("create table " + table + " (" + columns + ")"); }
        }

        static int AddQuestion(string title, int isShow, int order)
        {
            Maticsoft.BLL.vote_question bll = new Maticsoft.BLL.vote_question();
            bll.Add(new Maticsoft.Model.vote_question { Title = title, Type = "radio", is_show = isShow, order = order });
            return bll.GetModelList("Title='" + title + "'").Single().id;
        }

        [Fact]
        public void ShownQuestionsComeInTheirOrderAndAnswersAreCountedPerOptionAndQuestion()
        {
            int low = AddQuestion("vt-low", 1, 1), high = AddQuestion("vt-high", 1, 9);
            AddQuestion("vt-hidden", 0, 5);
            DataSet shown = new Maticsoft.BLL.vote_question().GetList(" is_show=1 and Title like 'vt-%' order by [order] desc");
            Assert.Equal(new[] { "vt-high", "vt-low" }, shown.Tables[0].Rows.Cast<DataRow>().Select(r => r["Title"].ToString()).ToArray());

            Maticsoft.BLL.vote_options options = new Maticsoft.BLL.vote_options();
            options.Add(new Maticsoft.Model.vote_options { question_id = high, name = "yes", is_show = 1, order = 1 });
            options.Add(new Maticsoft.Model.vote_options { question_id = high, name = "no", is_show = 1, order = 2, is_input = 1 });
            List<Maticsoft.Model.vote_options> choices = options.GetModelList("question_id=" + high + " order by [order]");
            Assert.Equal(new[] { "yes", "no" }, choices.Select(o => o.name).ToArray());
            Assert.Equal(1, choices[1].is_input);

            Maticsoft.BLL.vote_feedback_question answers = new Maticsoft.BLL.vote_feedback_question();
            foreach (int user in new[] { 11, 12, 13 })
            {
                answers.Add(new Maticsoft.Model.vote_feedback_question { feedback_id = user, question_id = high, options_id = choices[user == 13 ? 1 : 0].id });
            }
            Assert.Equal(2, answers.GetModelList("options_id=" + choices[0].id).Count);
            Assert.Equal(3, answers.GetModelList("question_id=" + high).Count);
            // vote/index.aspx refuses a second answer from the same user to the same question.
            Assert.Single(answers.GetModelList("feedback_id=12 and question_id=" + high));
            Assert.Empty(answers.GetModelList("feedback_id=12 and question_id=" + low));

            Maticsoft.Model.vote_question edited = new Maticsoft.BLL.vote_question().GetModel(high);
            edited.is_show = 0;
            new Maticsoft.BLL.vote_question().Update(edited);
            Assert.Equal(0, new Maticsoft.BLL.vote_question().GetModel(high).is_show);
            Assert.Equal(9, new Maticsoft.BLL.vote_question().GetModel(high).order);
        }

        [Fact]
        public void AdminListPagesByLeavingOutThePagesBefore()
        {
            int[] ids = Enumerable.Range(1, 5).Select(i => AddQuestion("vp-" + i, 1, i)).ToArray();
            string where = "Title like 'vp-%'";
            Maticsoft.BLL.vote_question bll = new Maticsoft.BLL.vote_question();
            // DiaoCha_Wenti.aspx: page 2 of 2-row pages.
            List<Maticsoft.Model.vote_question> page = bll.GetList(2, 10, where + " and Id not in(select top 2 Id from vote_question where " + where + ")");
            Assert.Equal(new[] { ids[2], ids[3] }, page.Select(q => q.id).ToArray());
            bll.Delete(ids[2]);
            Assert.Null(bll.GetModel(ids[2]));
        }
    }
}
