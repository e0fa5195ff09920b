CREATE TABLE [Team] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[User_id] int NULL,
	[Title] varchar(128) NULL,
	[Summary] text NULL,
	[City_id] int NULL DEFAULT (0),
	[Group_id] int NULL DEFAULT (0),
	[Partner_id] int NULL DEFAULT (0),
	[System] varchar(1) NULL DEFAULT ('Y'),
	[Team_price] decimal(10,2) NULL DEFAULT (0),
	[Market_price] decimal(10,2) NULL DEFAULT (0),
	[Product] varchar(128) NULL,
	[Per_number] int NULL DEFAULT (0),
	[Min_number] int NULL DEFAULT (0),
	[Max_number] int NULL DEFAULT (0),
	[Now_number] int NULL DEFAULT (0),
	[Manualupdate] int NULL DEFAULT (0),
	[Image] varchar(128) NULL,
	[Image1] varchar(128) NULL,
	[Image2] varchar(128) NULL,
	[Flv] varchar(128) NULL,
	[Mobile] varchar(16) NULL,
	[Credit] int NULL DEFAULT (0),
	[Card] int NULL DEFAULT (0),
	[Fare] int NULL DEFAULT (0),
	[Farefree] int NULL DEFAULT (0),
	[Bonus] int NULL DEFAULT (0),
	[Address] varchar(128) NULL,
	[Detail] text NULL,
	[Systemreview] text NULL,
	[Userreview] text NULL,
	[Notice] text NULL,
	[Express] text NULL,
	[Delivery] varchar(10) NULL,
	[State] varchar(10) NULL DEFAULT ('none'),
	[Conduser] varchar(1) NULL DEFAULT ('N'),
	[Buyonce] varchar(1) NULL DEFAULT ('N'),
	[Team_type] varchar(20) NULL DEFAULT ('normal'),
	[Sort_order] int NULL DEFAULT (0),
	[Expire_time] datetime NULL,
	[Begin_time] datetime NULL,
	[End_time] datetime NULL,
	[Reach_time] datetime NULL,
	[Close_time] datetime NULL,
	[Time_state] int NULL DEFAULT (0),
	[Update_value] int NULL DEFAULT (0),
	[Time_interval] int NULL DEFAULT (0),
	[Bulletin] text NULL,
	[autolimit] int NULL DEFAULT (0),
	[start_time] datetime NULL,
	[freighttype] int NULL DEFAULT (0)
)
;
CREATE TABLE [System] (
	[Id] int NOT NULL PRIMARY KEY,
	[sitename] varchar(100) NULL,
	[sitetitle] varchar(200) NULL,
	[abbreviation] varchar(100) NULL,
	[Couponname] varchar(100) NULL,
	[Currency] varchar(50) NULL,
	[Currencyname] varchar(50) NULL,
	[Invitecredit] decimal(10,2) NULL DEFAULT (0),
	[Sideteam] int NULL DEFAULT (0),
	[headlogo] varchar(256) NULL,
	[Footlogo] varchar(256) NULL,
	[Emaillogo] varchar(256) NULL,
	[Printlogo] varchar(256) NULL,
	[conduser] int NULL DEFAULT (0),
	[partnerdown] int NULL DEFAULT (0),
	[kefuqq] varchar(20) NULL,
	[Kefumsn] varchar(100) NULL,
	[Icp] varchar(50) NULL,
	[Statcode] text NULL,
	[Navpartner] int NULL DEFAULT (0),
	[Navseconds] int NULL DEFAULT (0),
	[Navgoods] int NULL DEFAULT (0),
	[navforum] int NULL DEFAULT (0),
	[Displayfailure] int NULL DEFAULT (0),
	[Teamask] int NULL DEFAULT (0),
	[Creditseconds] int NULL DEFAULT (0),
	[Smssubscribe] int NULL DEFAULT (0),
	[Trsimple] int NULL DEFAULT (0),
	[Moneysave] int NULL DEFAULT (0),
	[teamwhole] int NULL DEFAULT (0),
	[encodeid] int NULL DEFAULT (0),
	[cateteam] int NULL DEFAULT (0),
	[Catepartner] int NULL DEFAULT (0),
	[Citypartner] int NULL DEFAULT (0),
	[Cateseconds] int NULL DEFAULT (0),
	[Categoods] int NULL DEFAULT (0),
	[Emailverify] int NULL DEFAULT (0),
	[Needmobile] int NULL DEFAULT (0),
	[Gobalbulletin] text NULL,
	[bulletin] text NULL,
	[alipaymid] varchar(100) NULL,
	[Alipaysec] varchar(100) NULL,
	[alipayacc] varchar(100) NULL,
	[yeepaymid] varchar(100) NULL,
	[yeepaysec] varchar(100) NULL,
	[chinabankmid] varchar(100) NULL,
	[chinabanksec] varchar(100) NULL,
	[tenpaymid] varchar(100) NULL,
	[tenpaysec] varchar(100) NULL,
	[billmid] varchar(100) NULL,
	[billsec] varchar(100) NULL,
	[paypalmid] varchar(100) NULL,
	[paypalsec] varchar(100) NULL,
	[mailhost] varchar(100) NULL,
	[mailport] varchar(100) NULL,
	[mailuser] varchar(100) NULL,
	[mailpass] varchar(100) NULL,
	[mailfrom] varchar(100) NULL,
	[mailreply] varchar(100) NULL,
	[mailinterval] int NULL DEFAULT (0),
	[subscribehelpphone] varchar(100) NULL,
	[subscribehelpemail] varchar(100) NULL,
	[smsuser] varchar(100) NULL,
	[smspass] varchar(100) NULL,
	[smsinterval] varchar(100) NULL,
	[skintheme] varchar(200) NULL,
	[Siteversion] decimal(10,2) NULL DEFAULT (3.7),
	[mailssl] bit NOT NULL DEFAULT (0),
	[sinablog] varchar(500) NULL,
	[qqblog] varchar(500) NULL,
	[jobtime] varchar(500) NULL,
	[enablesohulogin] int NOT NULL DEFAULT (0),
	[sohuloginkey] varchar(500) NULL,
	[title] varchar(500) NULL,
	[keyword] varchar(500) NULL,
	[description] varchar(500) NULL,
	[gouwuche] int NOT NULL DEFAULT (0),
	[needmoretuan] int NULL DEFAULT (0),
	[guowushu] int NULL DEFAULT (0)
)
;
CREATE TABLE [Order] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Pay_id] varchar(50) NULL,
	[Service] varchar(20) NULL,
	[User_id] int NULL DEFAULT (0),
	[Admin_id] int NULL DEFAULT (0),
	[Team_id] int NULL DEFAULT (0),
	[City_id] int NULL DEFAULT (0),
	[Card_id] varchar(50) NULL,
	[State] varchar(10) NULL DEFAULT ('unpay'),
	[Quantity] int NULL DEFAULT (0),
	[Realname] nvarchar(50) NULL,
	[Mobile] varchar(20) NULL,
	[Zipcode] varchar(20) NULL,
	[Address] nvarchar(255) NULL,
	[Express] char(1) NULL DEFAULT ('N'),
	[Express_xx] nvarchar(50) NULL,
	[adminremark] ntext NULL,
	[Express_id] int NULL DEFAULT (0),
	[Express_no] varchar(50) NULL,
	[Price] decimal(10,2) NULL DEFAULT (0),
	[Money] decimal(10,2) NULL DEFAULT (0),
	[Origin] decimal(10,2) NULL DEFAULT (0),
	[Credit] decimal(10,2) NULL DEFAULT (0),
	[Card] decimal(10,2) NULL DEFAULT (0),
	[Fare] decimal(10,2) NULL DEFAULT (0),
	[Remark] ntext NULL,
	[Create_time] datetime NULL,
	[Pay_time] datetime NULL,
	[IP_Address] varchar(255) NULL,
	[Result] ntext NULL,
	[Fromdomain] varchar(255) NULL
)
;
CREATE TABLE [orderdetail] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Order_id] int NULL DEFAULT (0),
	[Teamid] int NULL DEFAULT (0),
	[Num] int NULL DEFAULT (0),
	[Teamprice] decimal(10,2) NULL DEFAULT (0),
	[Credit] int NULL DEFAULT (0),
	[Carno] varchar(50) NULL,
	[Result] ntext NULL
)
;
CREATE TABLE [User] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Email] varchar(128) NULL,
	[Username] nvarchar(50) NULL,
	[Realname] nvarchar(50) NULL,
	[Password] varchar(32) NULL,
	[Avatar] varchar(255) NULL,
	[Gender] char(1) NULL DEFAULT ('M'),
	[Newbie] char(1) NULL DEFAULT ('Y'),
	[Mobile] varchar(20) NULL,
	[Qq] varchar(20) NULL,
	[Money] decimal(10,2) NULL DEFAULT (0),
	[Score] int NULL DEFAULT (0),
	[Zipcode] varchar(20) NULL,
	[Address] nvarchar(255) NULL,
	[City_id] int NULL DEFAULT (0),
	[Enable] char(1) NULL DEFAULT ('Y'),
	[Manager] char(1) NULL DEFAULT ('N'),
	[Secret] varchar(32) NULL,
	[Recode] varchar(32) NULL,
	[IP] varchar(20) NULL,
	[IP_Address] varchar(255) NULL,
	[Create_time] datetime NULL,
	[Sns] varchar(50) NULL,
	[Auth] varchar(255) NULL DEFAULT (''),
	[Fromdomain] varchar(255) NULL
)
;
CREATE TABLE [Category] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Zone] varchar(16) NULL,
	[Czone] nvarchar(32) NULL,
	[Name] nvarchar(32) NULL,
	[Ename] varchar(32) NULL,
	[Letter] char(1) NULL,
	[Sort_order] int NULL DEFAULT (0),
	[Display] char(1) NULL DEFAULT ('Y')
)
;
CREATE TABLE [Partner] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Username] varchar(32) NULL,
	[Password] varchar(32) NULL,
	[Title] nvarchar(128) NULL,
	[Group_id] int NULL DEFAULT (0),
	[City_id] int NULL DEFAULT (0),
	[User_id] int NULL DEFAULT (0),
	[Homepage] varchar(128) NULL,
	[Bank_name] nvarchar(128) NULL,
	[Bank_no] varchar(128) NULL,
	[Bank_user] nvarchar(128) NULL,
	[Contact] nvarchar(32) NULL,
	[Phone] varchar(32) NULL,
	[Mobile] varchar(32) NULL,
	[Area] nvarchar(128) NULL,
	[Address] nvarchar(128) NULL,
	[Location] ntext NULL,
	[Other] ntext NULL,
	[Image] varchar(128) NULL,
	[Image1] varchar(128) NULL,
	[Image2] varchar(128) NULL,
	[Open] char(1) NULL DEFAULT ('Y'),
	[Head] int NULL DEFAULT (0),
	[Create_time] datetime NULL
)
;
CREATE TABLE [Coupon] (
	[Id] varchar(12) NOT NULL PRIMARY KEY,
	[User_id] int NULL DEFAULT (0),
	[Partner_id] int NULL DEFAULT (0),
	[Team_id] int NULL DEFAULT (0),
	[Order_id] int NULL DEFAULT (0),
	[Type] varchar(16) NULL DEFAULT ('consume'),
	[Credit] int NULL DEFAULT (0),
	[Secret] varchar(16) NULL,
	[Consume] char(1) NULL DEFAULT ('N'),
	[IP] varchar(20) NULL,
	[Sms] int NULL DEFAULT (0),
	[Expire_time] datetime NULL,
	[Consume_time] datetime NULL,
	[Create_time] datetime NULL,
	[Sms_time] datetime NULL,
	[Start_time] datetime NULL
)
;
CREATE TABLE [Card] (
	[Id] varchar(16) NOT NULL PRIMARY KEY,
	[Code] varchar(32) NULL,
	[Partner_id] int NULL DEFAULT (0),
	[Team_id] int NULL DEFAULT (0),
	[Order_id] int NULL DEFAULT (0),
	[Credit] int NULL DEFAULT (0),
	[consume] char(1) NULL DEFAULT ('N'),
	[Begin_time] datetime NULL,
	[End_time] datetime NULL
)
;
CREATE TABLE [Invite] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[User_id] int NULL DEFAULT (0),
	[Admin_id] int NULL DEFAULT (0),
	[User_ip] varchar(20) NULL,
	[Other_user_id] int NULL DEFAULT (0),
	[Other_user_ip] varchar(20) NULL,
	[Team_id] int NULL DEFAULT (0),
	[Pay] char(1) NULL DEFAULT ('N'),
	[Credit] int NULL DEFAULT (0),
	[Buy_time] datetime NULL,
	[Create_time] datetime NULL
)
;
CREATE TABLE [Flow] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[User_id] int NULL DEFAULT (0),
	[Admin_id] int NULL DEFAULT (0),
	[Detail_id] varchar(50) NULL,
	[Detail] nvarchar(255) NULL,
	[Direction] varchar(16) NULL,
	[Money] decimal(10,2) NULL DEFAULT (0),
	[Action] varchar(16) NULL,
	[Create_time] datetime NULL
)
;
CREATE TABLE [Pay] (
	[Id] varchar(50) NOT NULL PRIMARY KEY,
	[Order_id] int NULL DEFAULT (0),
	[Bank] nvarchar(32) NULL,
	[Money] decimal(10,2) NULL DEFAULT (0),
	[Currency] varchar(8) NULL DEFAULT ('CNY'),
	[Service] varchar(20) NULL,
	[Create_time] datetime NULL
)
;
CREATE TABLE [Ask] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[User_id] int NULL DEFAULT (0),
	[Team_id] int NULL DEFAULT (0),
	[City_id] int NULL DEFAULT (0),
	[Content] ntext NULL,
	[Comment] ntext NULL,
	[Create_time] datetime NULL
)
;
CREATE TABLE [Feedback] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Category] varchar(16) NULL,
	[User_id] int NULL DEFAULT (0),
	[City_id] int NULL DEFAULT (0),
	[title] nvarchar(128) NULL,
	[Contact] varchar(255) NULL,
	[Content] ntext NULL,
	[Create_time] datetime NULL
)
;
CREATE TABLE [Mailer] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Email] varchar(128) NULL,
	[City_id] int NULL DEFAULT (0),
	[Secret] varchar(32) NULL
)
;
CREATE TABLE [Smssubscribe] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Mobile] varchar(20) NULL,
	[City_id] int NULL DEFAULT (0),
	[Secret] varchar(32) NULL,
	[Enable] char(1) NULL DEFAULT ('N')
)
;
CREATE TABLE [userreview] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[user_id] int NULL DEFAULT (0),
	[team_id] int NULL DEFAULT (0),
	[admin_id] int NULL DEFAULT (0),
	[comment] ntext NULL,
	[create_time] datetime NULL,
	[state] int NULL DEFAULT (0),
	[rebate_price] decimal(10,2) NULL DEFAULT (0)
)
;
CREATE TABLE [Friendlink] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Title] nvarchar(128) NULL,
	[url] varchar(255) NULL,
	[Logo] varchar(255) NULL,
	[Sort_order] int NULL DEFAULT (0)
)
;
CREATE TABLE [Location] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[locationname] nvarchar(128) NULL,
	[pageurl] varchar(255) NULL,
	[image] varchar(255) NULL,
	[location] int NULL DEFAULT (0),
	[createdate] datetime NULL,
	[visibility] int NULL DEFAULT (0),
	[type] int NULL DEFAULT (0),
	[width] varchar(20) NULL,
	[height] varchar(20) NULL,
	[decpriction] ntext NULL,
	[begintime] datetime NULL,
	[endtime] datetime NULL
)
;
CREATE TABLE [Page] (
	[Id] varchar(32) NOT NULL PRIMARY KEY,
	[Value] ntext NULL
)
;
CREATE TABLE [topic] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Parent_id] int NULL DEFAULT (0),
	[User_id] int NULL DEFAULT (0),
	[Team_id] int NULL DEFAULT (0),
	[City_id] int NULL DEFAULT (0),
	[Public_id] int NULL DEFAULT (0),
	[Head] int NULL DEFAULT (0),
	[Reply_number] int NULL DEFAULT (0),
	[View_number] int NULL DEFAULT (0),
	[Last_user_id] int NULL DEFAULT (0),
	[Title] nvarchar(128) NULL,
	[Content] ntext NULL,
	[Last_time] datetime NULL,
	[create_time] datetime NULL
)
;
CREATE TABLE [vote_question] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Title] nvarchar(255) NULL,
	[Type] varchar(20) NULL DEFAULT ('radio'),
	[is_show] int NULL DEFAULT (1),
	[order] int NULL DEFAULT (0)
)
;
CREATE TABLE [vote_options] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[question_id] int NULL DEFAULT (0),
	[name] nvarchar(255) NULL,
	[is_br] int NULL DEFAULT (0),
	[is_input] int NULL DEFAULT (0),
	[is_show] int NULL DEFAULT (1),
	[order] int NULL DEFAULT (0)
)
;
CREATE TABLE [vote_feedback] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[User_id] int NULL DEFAULT (0),
	[Username] nvarchar(50) NULL,
	[Ip] varchar(20) NULL,
	[Addtime] datetime NULL
)
;
CREATE TABLE [vote_feedback_question] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[feedback_id] int NULL DEFAULT (0),
	[question_id] int NULL DEFAULT (0),
	[options_id] int NULL DEFAULT (0)
)
;
CREATE TABLE [vote_feedback_input] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[feedback_id] int NULL DEFAULT (0),
	[options_id] int NULL DEFAULT (0),
	[value] ntext NULL
)
;
CREATE TABLE [farecitys] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[pid] int NULL DEFAULT (0),
	[name] nvarchar(50) NULL
)
;
CREATE TABLE [faretemplate] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[name] nvarchar(50) NULL,
	[value] ntext NULL
)
;
CREATE TABLE [faretemplate_details] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[templateid] int NULL DEFAULT (0),
	[cityname] nvarchar(255) NULL,
	[onefare] decimal(10,2) NULL DEFAULT (0),
	[number] int NULL DEFAULT (0),
	[fareadd] decimal(10,2) NULL DEFAULT (0)
)
;
CREATE TABLE [expressprice] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[expressid] int NULL DEFAULT (0),
	[oneprice] decimal(10,2) NULL DEFAULT (0),
	[twoprice] decimal(10,2) NULL DEFAULT (0)
)
;
CREATE TABLE [expressnocitys] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[expressid] int NULL DEFAULT (0),
	[nocitys] ntext NULL
)
;
CREATE TABLE [template_print] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[template_name] varchar(32) NULL,
	[template_value] ntext NULL
)
;
INSERT INTO [System] ([Id],[sitename],[sitetitle],[abbreviation],[Couponname],[Currency],[Currencyname],[Invitecredit],[Sideteam],[headlogo],[Footlogo],[Emaillogo],[Printlogo],[conduser],[partnerdown],[kefuqq],[Kefumsn],[Icp],[Statcode],[Navpartner],[Navseconds],[Navgoods],[navforum],[Displayfailure],[Teamask],[Creditseconds],[Smssubscribe],[Trsimple],[Moneysave],[teamwhole],[encodeid],[cateteam],[Catepartner],[Citypartner],[Cateseconds],[Categoods],[Emailverify],[Needmobile],[Gobalbulletin],[bulletin],[alipaymid],[Alipaysec],[alipayacc],[yeepaymid],[yeepaysec],[chinabankmid],[chinabanksec],[tenpaymid],[tenpaysec],[billmid],[billsec],[paypalmid],[paypalsec],[mailhost],[mailport],[mailuser],[mailpass],[mailfrom],[mailreply],[mailinterval],[subscribehelpphone],[subscribehelpemail],[smsuser],[smspass],[smsinterval],[skintheme],[Siteversion],[mailssl],[sinablog],[qqblog],[jobtime],[enablesohulogin],[sohuloginkey],[title],[keyword],[description],[gouwuche],[needmoretuan],[guowushu])
VALUES (1,N'团购',N'团购',N'团购',N'优惠券',N'￥','CNY',0,5,'','','','',0,0,'','','','',0,0,0,0,0,1,0,0,0,0,0,0,0,0,0,0,0,0,0,'','','','','','','','','','','','','','','','127.0.0.1','25','','','','',0,'','','','','60','default',3.7,0,'','','',0,'',N'团购','','',0,0,0)
;
INSERT INTO [Page] ([Id],[Value]) VALUES ('help_tour',N'<p>本站每天推出精选的本地团购项目，在团购时间内购买人数达到最低人数即团购成功。</p><p>选好项目后点击“购买”，登录后确认订单并付款，可用账户余额或网上支付。团购成功后，在“我的优惠券”中查看、打印优惠券，或把优惠券用短信发到手机，凭编号和密码到商家消费。</p>')
;
INSERT INTO [Page] ([Id],[Value]) VALUES ('help_faqs',N'<p>问：在哪里查看我买到的优惠券？<br />答：登录后打开“我的优惠券”，可以打印，也可以用短信发到手机。</p><p>问：可以用账户余额付款吗？<br />答：可以，余额足够时确认订单即可直接付款。</p><p>问：怎样每天收到团购信息？<br />答：在“邮件订阅”填写邮箱即可。</p>')
;
INSERT INTO [Page] ([Id],[Value]) VALUES ('help_tuan',N'<p>团购就是很多人一起以较低的折扣购买同一个商品或服务。本站和商家谈好价格与最低人数，每个项目在规定时间内购买人数达到最低人数即成功，大家都能享受团购价。</p>')
;
INSERT INTO [Page] ([Id],[Value]) VALUES ('help_api',N'<p>本站的团购项目可以由其他网站读取：</p><p>/API.aspx?key=deals&amp;city=城市英文名&amp;code=utf-8：按 apitemplate 目录中的模板（key 为模板文件名，如 deals）输出当前团购项目的 XML；code=gb2312 时以 GB2312 编码输出；不带 city 时输出全部城市。</p><p>/feed.aspx?ename=城市英文名：输出该城市正在进行的团购项目的 RSS，不带 ename 时输出全国的项目。</p>')
;
INSERT INTO [Page] ([Id],[Value]) VALUES ('about_us',N'<p>本站是一个本地生活团购网站，每天为您精选餐饮、娱乐、美容等本地商家的优惠项目。商家合作请通过“商务合作”页面与我们联系，意见和建议请通过“意见反馈”告诉我们。</p>')
;
CREATE PROCEDURE sp_GetListByPageAndFileds
	@pageSize int,
	@currentPage int,
	@fields nvarchar(1000),
	@orderString nvarchar(1000),
	@tablename nvarchar(1000),
	@whereString nvarchar(4000)
AS
BEGIN
	-- 一页记录(按 @orderString 排序,可带或不带 order by),然后一行 cnt = 记录总数
	SET NOCOUNT ON
	DECLARE @where nvarchar(4000)
	DECLARE @order nvarchar(1000)
	DECLARE @sql nvarchar(4000)
	SET @where = ''
	IF LEN(ISNULL(@whereString, '')) > 0 SET @where = ' where ' + @whereString
	SET @order = LTRIM(RTRIM(ISNULL(@orderString, '')))
	IF LOWER(LEFT(@order, 6)) = 'order ' SET @order = LTRIM(SUBSTRING(@order, 7, 1000))
	IF LOWER(LEFT(@order, 3)) = 'by ' SET @order = LTRIM(SUBSTRING(@order, 4, 1000))
	IF LEN(@order) = 0 SET @order = 'Id desc'
	IF @currentPage < 1 SET @currentPage = 1
	SET @sql = 'select ' + @fields + ' from ' + @tablename + @where + ' order by ' + @order
		+ ' offset ' + CAST((@currentPage - 1) * @pageSize AS varchar(20)) + ' rows fetch next ' + CAST(@pageSize AS varchar(20)) + ' rows only'
	EXEC (@sql)
	SET @sql = 'select count(*) as cnt from ' + @tablename + @where
	EXEC (@sql)
END
;
