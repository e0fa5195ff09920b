using System;
using Maticsoft.DBUtility;
using Xunit;

namespace Tests
{
    /// <summary>Invitations (signup.aspx records them, BLL.Order pays the rebate, Index-YaoqingFanli confirms or cancels)
    /// through Maticsoft.BLL.Invite against the SQL Server stand-in.</summary>
    [Collection("SqlServer")]
    public class InviteTests
    {
        public InviteTests(SqlServerFixture server)
        {
            VoteTests.Ensure("Invite", "Id int identity(1,1) primary key, User_id int, Admin_id int, User_ip varchar(20), Other_user_id int, Other_user_ip varchar(20), Team_id int, Pay char(1), Credit int, Buy_time datetime null, Create_time datetime");
        }

        [Fact]
        public void InviteIsFoundByTheInvitedUserAndKeepsAnUnsetBuyTimeEmpty()
        {
            Maticsoft.BLL.Invite bll = new Maticsoft.BLL.Invite();
            bll.Add(new Maticsoft.Model.Invite { User_id = 501, Other_user_id = 601, Other_user_ip = "127.0.0.1", Pay = "N", Create_time = DateTime.Now });
            Assert.Null(bll.GetByfrom(501));
            Maticsoft.Model.Invite invite = bll.GetByfrom(601);
            Assert.Equal(501, invite.User_id);
            Assert.Equal("1", bll.GetCount("Count(*)", " User_id=501"));

            invite.Pay = "C";
            bll.Update(invite);
            Assert.Equal("C", bll.GetModel(invite.Id).Pay);
            Assert.Equal(1, Convert.ToInt32(DbHelperSQL.GetSingle("select count(*) from Invite where Other_user_id=601 and Buy_time is null")));

            invite.Pay = "Y";
            invite.Buy_time = new DateTime(2026, 3, 4, 5, 6, 7);
            bll.Update(invite);
            Assert.Equal(invite.Buy_time, bll.GetByfrom(601).Buy_time);
        }
    }
}
