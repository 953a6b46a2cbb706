/*
 * Lists the linked actions of an alarm policy in a three-column list view and lets the user add,
 * edit and remove them through FormCreateAction dialogs. Each row keeps the action object in its
 * Tag, and keeps a multiline text of interval, first delay and the action's other details in both
 * ToolTipText and Name. ActionList reads the Tags back out in row order. Editing re-parses that
 * tooltip text character by character into an ArrayList of strings, then hands it to a new
 * FormCreateAction with the matched type index. While a dialog is open, m_createAction holds it so
 * PTZ and online-user replies are forwarded to it.
 */
#region Using directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelraRix;

#endregion

namespace ElleVo.AlarmEventManager
{
	/// <summary>
	/// Action默认界面: 对报警设备联动动作的创建和修改
	/// </summary> 
	public class UserControlAction : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Shared application state; used to build dialogs and to switch the online-user fetch flag
		/// on the alarm page.
		/// </summary>
		ManagerGlobalParam m_globalParam;	//软件全局变量

		/// <summary>
		/// Set to the dialog just before ShowDialog so onGetPtzInfo and onGetOnlineCuUsrList can
		/// reach it while the modal dialog is open; null means no dialog to forward to.
		/// </summary>
		public FormCreateAction m_createAction=null;	//修改报警联动动作

		/// <summary>
		/// Type indexes that match the order of the ActionType list built in
		/// listViewAction_MouseDoubleClick; the position found there is switched on against these
		/// values and passed to FormCreateAction.
		/// </summary>
		const int PU_RECORD=0;				//设备录像
		const int ALERT_OUT=1;				//报警输出
		const int SNAPSHOT=2;				//抓拍
		const int PTZ=3;					//云台
		const int AUDIO_OUT=4;				//声音输出
		const int SMS=5;					//短信
		const int EMAIL=6;					//电子邮件
		const int SHOW_MSG=7;				//显示消息
		const int EVENT_RECORD=8;			//平台录像
		const int OPENDIALOG=9;				//打开会话
		const int OPENDIALOGGPS = 10;       //打开GPS
		const int OPENTALKING =11;          //打开对讲

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button buttonDel;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.ListView listViewAction;
		private System.Windows.Forms.ColumnHeader columnHeaderType;
		private System.Windows.Forms.ColumnHeader columnHeaderTarget;
		private System.Windows.Forms.ColumnHeader columnHeaderTimes;

		/// <summary>
		/// Stores the global parameter before building the controls; language texts are applied
		/// later by the Load handler.
		/// </summary>
		public UserControlAction(ManagerGlobalParam global)
		{
			this.m_globalParam = global;
			this.InitializeComponent();
		}

		//增加报警联动动作
		private void buttonAdd_Click(object sender, System.EventArgs e)
		{		
			// Index -1 and a null value list are passed here, while the double-click path passes a
			// type index and the parsed values.
			FormCreateAction formAction=new FormCreateAction(m_globalParam,-1,null);
			// Stored before ShowDialog so replies that arrive during the modal dialog are
			// forwarded to it.
			this.m_createAction=formAction;

			//获取用户在线列表
			this.m_globalParam.globalPage.alarmLeft.m_bGetUserOnline=true;

			//如果点下确定按钮是...
			if(DialogResult.OK==formAction.ShowDialog())
			{
				// An OK result with no Action built adds no row; the online-user flag is cleared
				// before returning.
				if(null==this.m_createAction.Action)
				{
					this.m_globalParam.globalPage.alarmLeft.m_bGetUserOnline=false;					
					return;
				}

				//将此联动动作添加到动作list中
				ListViewItem item=new ListViewItem();
				// Columns are type, target and count, matching the three headers.
				item.Text=this.m_createAction.Action.type;
				item.SubItems.Add(this.m_createAction.Action.target);
				item.SubItems.Add(this.m_createAction.Action.iCount.ToString());
				// The Tag holds the action itself; ActionList returns these Tags.
				item.Tag=this.m_createAction.Action;

				// Tooltip layout is interval line, first-delay line, then the action's own others
				// text; the double-click parser relies on this order and on the newlines between
				// the parts.
				item.ToolTipText=MultiLanguage.ConvertString("FormCreateAction","Interval","执行间隔:")+this.m_createAction.Action.iInterval.ToString()+"\n"
					+MultiLanguage.ConvertString("FormCreateAction","FirstTimeDelay","首次动作延时:")+this.m_createAction.Action.iDelay.ToString()+"\n"
					+this.m_createAction.Action.others;
				// Name receives the same text as the tooltip.
				item.Name=MultiLanguage.ConvertString("FormCreateAction","Interval","执行间隔:")+this.m_createAction.Action.iInterval.ToString()+"\n"
					+MultiLanguage.ConvertString("FormCreateAction","FirstTimeDelay","首次动作延时:")+this.m_createAction.Action.iDelay.ToString()+"\n"
					+this.m_createAction.Action.others;
				this.listViewAction.Items.Add(item);
			}
			else
			{
				// Cancelled: drop the dialog reference and stop asking for online users.
				this.m_createAction=null;
				this.m_globalParam.globalPage.alarmLeft.m_bGetUserOnline = false;
				return;
			}
			this.m_createAction=null;
		}

		/*设置修改报警触发的联动动作,安装策略时、修改报警策略时调用,listview增加一个联动动作*/
		public void setModifyInfo(ArrayList actionList)
		{
			//清理listView
			this.listViewAction.Items.Clear();

			// Rebuilds the list from scratch; every element is cast to
			// AlarmEventAction.AlarmAction, so the list must hold only that type.
			foreach(AlarmEventAction.AlarmAction action in actionList)
			{
				ListViewItem item=new ListViewItem();
				// Action type 20480 is handled as an open-dialog action: its payload is cast to
				// GARNEMEX_Event_Action_OpenDialog and the channel index picks the label.
				if (20480 == action.actionType)	//打开会话
				{
					GARNEMEX_Event_Action_OpenDialog openDialog = (GARNEMEX_Event_Action_OpenDialog)action.action;
					// Channel indexes 65536 through 65791 inclusive (256 values) get the GPS
					// label, e.g. 65540 shows the GPS text; any other index keeps the action's own
					// type text.
					if (openDialog.iChannelIndex >= 65536 && openDialog.iChannelIndex <= 65791)	//GPS通道
					{
						item.Text = MultiLanguage.ConvertString2("SHOW_BOX_MSG", "打开GPS");
					}
					else
					{
						item.Text = MultiLanguage.ConvertString2("SHOW_BOX_MSG", action.type);
					}
				}
				else
				{
					// Labels here pass through ConvertString2, while buttonAdd_Click shows
					// Action.type unchanged.
					item.Text = MultiLanguage.ConvertString2("SHOW_BOX_MSG", action.type);
				}
				item.SubItems.Add(action.target);
				item.SubItems.Add(action.iCount.ToString());
				item.Tag=action;

				// Same interval/delay/others layout as in buttonAdd_Click, so rows loaded here
				// parse the same way on double-click.
				item.Name=MultiLanguage.ConvertString("FormCreateAction","Interval","执行间隔:")+action.iInterval.ToString()+"\n"
					+MultiLanguage.ConvertString("FormCreateAction","FirstTimeDelay","首次动作延时:")+action.iDelay.ToString()+"\n"
					+action.others;
				item.ToolTipText=MultiLanguage.ConvertString("FormCreateAction","Interval","执行间隔:")+action.iInterval.ToString()+"\n"
					+MultiLanguage.ConvertString("FormCreateAction","FirstTimeDelay","首次动作延时:")+action.iDelay.ToString()+"\n"
					+action.others;
				this.listViewAction.Items.Add(item);

			}//foreach循环
		}//method: setModifyInfo

		//获取设备云台控制状态
		public void onGetPtzInfo(PuPtz puPtz)
		{
			// Replies are dropped when no add or edit dialog is open.
			if(null!=this.m_createAction)
			{
				this.m_createAction.onGetPtzInfo(puPtz);
			}
		}
		//获取当前连接在线的用户
		public void onGetOnlineCuUsrList(ArrayList userList)
		{
			if(null!=this.m_createAction)
			{
				this.m_createAction.onGetOnlineCuUsrList(userList);
			}
		}

		//从报警联动动作列表中删除报警联动动作
		private void buttonDel_Click(object sender, System.EventArgs e)
		{
			// MultiSelect is false, so at most one row is selected; with none selected nothing
			// happens.
			if(this.listViewAction.SelectedItems.Count>0)
			{
				this.listViewAction.Items.Remove(this.listViewAction.SelectedItems[0]);
			}
		}

		//返回界面内的联动动作列表
		public ArrayList ActionList
		{
			get
			{
				// A new ArrayList is built on every read from the rows' Tags in display order, so
				// adding to or removing from it does not change the view.
				ArrayList actionList=new ArrayList();
				foreach(ListViewItem item in this.listViewAction.Items)
				{
					actionList.Add(item.Tag);
				}
				return actionList;
			}
		}

		//装载此窗口
		private void UserControlAction_Load(object sender, System.EventArgs e)
		{
			// Localized texts are applied on Load rather than in the constructor.
			this.ChangeLanguage();
		}

		//更改语言
		public virtual void ChangeLanguage()
		{
			MultiLanguage.ReadConvertString(this);

			// Each header is looked up by key, with its current text as the fallback.
			this.columnHeaderType.Text=MultiLanguage.ConvertString("UserControlAction","columnHeaderType",this.columnHeaderType.Text);
			this.columnHeaderTarget.Text=MultiLanguage.ConvertString("UserControlAction","columnHeaderTarget",this.columnHeaderTarget.Text);
			this.columnHeaderTimes.Text=MultiLanguage.ConvertString("UserControlAction","columnHeaderTimes",this.columnHeaderTimes.Text);

			MultiLanguage.ChangeFont(this);
		}

		/// <summary>
		/// Reopens FormCreateAction for the double-clicked row with its values filled in. The row's
		/// type label is matched against the localized ActionType list to get a type index, and the
		/// row's tooltip is scanned to recover the values. If the dialog returns OK with an action,
		/// the row is updated the way buttonAdd_Click builds one.
		/// </summary>
		private void listViewAction_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			#region 修改对话框中的动作
			
			// Order must match the PU_RECORD..OPENTALKING constants, because the position of the
			// matching label becomes the type index.
			ArrayList              ActionType      = new ArrayList ();//类型集合
			ActionType.Add(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "录像"));             //=PU_RECORD
			ActionType.Add(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "报警输出"));         //=ALERT_OUT
			ActionType.Add(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "抓拍"));             //=2:抓拍图像
			ActionType.Add(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "移动云台"));         //=PTZ
			ActionType.Add(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "播放报警声音"));     //=AUDIO_OUT
			ActionType.Add(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "发送手机短信"));     //=SMS
			ActionType.Add(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "发送电子邮件"));     //=EMAIL
			ActionType.Add(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "发送文字消息"));     //=SHOW_MSG
			ActionType.Add(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "平台录像"));         //=EVENT_RECORD
			ActionType.Add(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "打开会话"));         //=OPENDIALOG
			ActionType.Add(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "打开GPS"));          //=OPENDIALOGGPS    
            ActionType.Add(MultiLanguage.ConvertString2("SHOW_BOX_MSG", "打开对讲"));         //=OPENTALKING
            

			// Row under the mouse pointer.
			ListViewItem item       = this.listViewAction.GetItemAt(e.X,e.Y);//获取选择的Item
			// Strings handed to the dialog, in order: type label, target, count, interval, delay,
			// then the type-specific fields.
			ArrayList    messagebox = new ArrayList();//对话框传送的动作消息

			// Scan end; loops that read a last field stop here instead of at a newline.
			int endpos = item.ToolTipText.Length;

			for (int i = 0; i < ActionType.Count; i++)
			{
				// Only the first matching label is used; the handler returns from inside this
				// block.
				if (item.Text == (string)ActionType[i])
				{
					// SubItems[0] is the row's own text (the type label), [1] the target, [2] the
					// count.
					messagebox.Add(item.SubItems[0].Text);
					messagebox.Add(item.SubItems[1].Text);
					messagebox.Add(item.SubItems[2].Text);
					int x = 0;
					string strInterval = "";	//执行间隔
					// Starting at index 5 skips five characters, the length of the default
					// interval label; only digits before the first newline are kept, so
					// "执行间隔:30\n" yields "30".
					x=5;
					while(item.ToolTipText[x] != '\n')
					{
						if(char.IsDigit(item.ToolTipText[x]))
						{
							strInterval+=item.ToolTipText[x];
						}
						x++;
					}	

					messagebox.Add(strInterval);

					string strDelay = "";	//首次动作延时
					// Step over the newline, then collect the digits of the first-delay line the
					// same way.
					x++;
					while(item.ToolTipText[x] != '\n')
					{
						if(char.IsDigit(item.ToolTipText[x]))
						{
							strDelay+=item.ToolTipText[x];
						}
						x++;
					}	
					messagebox.Add(strDelay);
				
					
					// The rest of the tooltip is the action's others text, whose layout differs by
					// type; each case skips to a colon and reads up to a newline, a space or the
					// end.
					switch (i)
					{
						// Two digit-only values: up to the next newline, then everything to the
						// end of the text.
						case (int)PU_RECORD://录像
							string strTime="";		//录像延时
							x++;
							while(item.ToolTipText[x] != '\n')
							{
								if(char.IsDigit(item.ToolTipText[x]))
								{
									strTime+=item.ToolTipText[x];
								}
								x++;
							}
							messagebox.Add(strTime);

							string strTime1="";	//录像时间
							x++;
							while(x<endpos)
							{
								if(char.IsDigit(item.ToolTipText[x]))
								{
									strTime1+=item.ToolTipText[x];
								}
								x++;
							}	
							messagebox.Add(strTime1);
							break;
						// Takes the two characters right after the first colon and compares them
						// with "打开"; a match adds "1", anything else "0".
						case (int)ALERT_OUT://报警输出
							string strBuf = "";
							x+=1;
							while(endpos - x > 0)
							{
								if(item.ToolTipText[x] == ':')
								{	
									strBuf=strBuf+item.ToolTipText[x+1]+item.ToolTipText[x+2];
									break;
								}
								x++;
							}
							
							if(strBuf == "打开")
							{
								messagebox.Add("1");
							}
							else
							{
								messagebox.Add("0");
							}
							break;
						// Digits up to the first space, then four colon-introduced fields read in
						// fixed order, each ending at a newline or a space.
						case (int)SNAPSHOT://抓拍图像
							string strSnap = "";
							x++;
							while(item.ToolTipText[x] != ' ')
							{
								if(char.IsDigit(item.ToolTipText[x]))
								{
									strSnap+=item.ToolTipText[x];
								}
								x++;
							}	
							messagebox.Add(strSnap);

							string ReadWriteFile="";
							while(item.ToolTipText[x] != ':')
							{
								x++;
							}
							x++;
							while(item.ToolTipText[x] != '\n')
							{
								ReadWriteFile+=item.ToolTipText[x];
								x++;
							}	
							messagebox.Add(ReadWriteFile);

							string ClientServerSnap="";
							while(item.ToolTipText[x] != ':')
							{
								x++;
							}
							x++;
							while(item.ToolTipText[x] != ' ')
							{
								ClientServerSnap+=item.ToolTipText[x];
								x++;
							}	
							messagebox.Add(ClientServerSnap);

							string ImgSendMode="";
							while(item.ToolTipText[x] != ':')
							{
								x++;
							}
							x++;
							while(item.ToolTipText[x] != '\n')
							{
								ImgSendMode+=item.ToolTipText[x];
								x++;
							}	
							messagebox.Add(ImgSendMode);

							string ImgFileDir="";
							while(item.ToolTipText[x] != ':')
							{
								x++;
							}
							x++;
							while(item.ToolTipText[x] != '\n')
							{
								ImgFileDir+=item.ToolTipText[x];
								x++;
							}	
							messagebox.Add(ImgFileDir);

							// The four upload-server fields are read only when the mode field
							// equals "是"; the last one, ImguploadSVrPwd, runs to the end of the
							// text.
							if(ImgSendMode == "是")
							{	
								string ImguploadSVrAddr="";
								string ImguploadSVrPort="";
								string ImguploadSVrUser="";
								string ImguploadSVrPwd="";

								while(item.ToolTipText[x] != ':')
								{
									x++;
								}
								x++;
								while(item.ToolTipText[x] != '\n')
								{
									ImguploadSVrAddr+=item.ToolTipText[x];
									x++;
								}	
							
								while(item.ToolTipText[x] != ':')
								{
									x++;
								}
								x++;
								while(item.ToolTipText[x] != '\n')
								{
									ImguploadSVrPort+=item.ToolTipText[x];
									x++;
								}	
							
								while(item.ToolTipText[x] != ':')
								{
									x++;
								}
								x++;
								while(item.ToolTipText[x] != '\n')
								{
									ImguploadSVrUser+=item.ToolTipText[x];
									x++;
								}	
							
								while(item.ToolTipText[x] != ':')
								{
									x++;
								}
								x++;
								while(endpos - x > 0)
								{
									ImguploadSVrPwd+=item.ToolTipText[x];
									x++;
								}

								// Added after ImgFileDir in this fixed order.
								messagebox.Add(ImguploadSVrAddr);
								messagebox.Add(ImguploadSVrPort);
								messagebox.Add(ImguploadSVrUser);
								messagebox.Add(ImguploadSVrPwd);
							}
							break;
						// Destination runs from the first colon to a space; the command text runs
						// from the next colon to the end.
						case (int)PTZ://云台控制
							string destAddr		= "";
							string ptzCmdString = "";
							while(item.ToolTipText[x] != ':')
							{
								x++;
							}
							x++;
							while(item.ToolTipText[x] != ' ')
							{
								destAddr+=item.ToolTipText[x];
								x++;
							}	

							messagebox.Add(destAddr);
							
							
							while(item.ToolTipText[x] != ':')
							{
								x++;
							}
							x++;
							while(endpos - x > 0)
							{
								ptzCmdString+=item.ToolTipText[x];
								x++;
							}
							messagebox.Add(ptzCmdString);
	
							break;
						// Keeps only the digits from the rest of the text as the phone number
						// string.
						case (int)SMS:	//短信
							
							string StrphoneNo = "";

							x++;
							while(endpos - x > 0)
							{
								if(char.IsDigit(item.ToolTipText[x]))
								{
									StrphoneNo+=item.ToolTipText[x];
								}
								x++;
							}
							messagebox.Add(StrphoneNo);
							break;

						// Three newline-ended fields, each after the next colon, then the body
						// from the following colon to the end.
						case (int)EMAIL:	//邮件
							string sendTo		="";
							string copy2		="";
							string slientCopy2	="";
							string EmailText	="";

							while(item.ToolTipText[x] != ':')
							{
								x++;
							}
							x++;
							while(item.ToolTipText[x] != '\n')
							{
								sendTo+=item.ToolTipText[x];
								x++;
							}
							messagebox.Add(sendTo);

							while(item.ToolTipText[x] != ':')
							{
								x++;
							}
							x++;
							while(item.ToolTipText[x] != '\n')
							{
								copy2+=item.ToolTipText[x];
								x++;
							}
							messagebox.Add(copy2);

							while(item.ToolTipText[x] != ':')
							{
								x++;
							}
							x++;
							while(item.ToolTipText[x] != '\n')
							{
								slientCopy2+=item.ToolTipText[x];
								x++;
							}
							messagebox.Add(slientCopy2);
							
							while(item.ToolTipText[x] != ':')
							{
								x++;
							}
							x++;
							while(endpos - x > 0)
							{
								EmailText+=item.ToolTipText[x];
								x++;
							}
							messagebox.Add(EmailText);
							break;

						// Title ends at a newline; the message text runs from the next colon to
						// the end.
						case (int)SHOW_MSG:	//平台消息
							string MsgTitle = "";
							string MsgText  = "";
							while(item.ToolTipText[x] != ':')
							{
								x++;
							}
							x++;
							while(item.ToolTipText[x] != '\n')
							{
								MsgTitle+=item.ToolTipText[x];
								x++;
							}
							messagebox.Add(MsgTitle);

							while(item.ToolTipText[x] != ':')
							{
								x++;
							}
							x++;
							while(endpos - x > 0)
							{
								MsgText+=item.ToolTipText[x];
								x++;
							}
							messagebox.Add(MsgText);
							break;

						// Target ends at a newline; only digits are kept from the rest.
						case (int)EVENT_RECORD://视频服务器录像
							string StrTarget = "";
							string StrLinage = "";
							while(item.ToolTipText[x] != ':')
							{
								x++;
							}
							x++;
							while(item.ToolTipText[x] != '\n')
							{
								StrTarget+=item.ToolTipText[x];
								x++;
							}
							messagebox.Add(StrTarget);

							x++;
							while(endpos - x > 0)
							{
								if(char.IsDigit(item.ToolTipText[x]))
								{
									StrLinage+=item.ToolTipText[x];
								}
								x++;
							}
							messagebox.Add(StrLinage);
							break;

						// First field ends at a newline; the second runs from the next colon to
						// the end.
						case (int)OPENDIALOG://打开会话
							string StrCUID = "";
							string StrPUID = "";
							while(item.ToolTipText[x] != ':')
							{
								x++;
							}
							x++;
							while(item.ToolTipText[x] != '\n')
							{
								StrCUID+=item.ToolTipText[x];
								x++;
							}
							messagebox.Add(StrCUID);

							while(item.ToolTipText[x] != ':')
							{
								x++;
							}
							x++;
							while(endpos - x > 0)
							{
								StrPUID+=item.ToolTipText[x];
								x++;
							}
							messagebox.Add(StrPUID);
							break;

						// Same two-field layout as the OPENDIALOG case.
						case (int)OPENDIALOGGPS://视频GPS摄像头
							string StrGpsCUID = "";
							string StrGpsPUID = "";

							while(item.ToolTipText[x] != ':')
							{
								x++;
							}
							x++;
							while(item.ToolTipText[x] != '\n')
							{
								StrGpsCUID+=item.ToolTipText[x];
								x++;
							}
							messagebox.Add(StrGpsCUID);

							while(item.ToolTipText[x] != ':')
							{
								x++;
							}
							x++;
							while(endpos - x > 0)
							{
								StrGpsPUID+=item.ToolTipText[x];
								x++;
							}
							messagebox.Add(StrGpsPUID);
							break;
                        // One field, from the first colon to the end of the text.
                        case (int)OPENTALKING://视频对讲
                            string StrCUName = "";
                            

                            while (item.ToolTipText[x] != ':')
                            {
                                x++;
                            }
                            x++;
                            while (endpos - x > 0)
                            {
                                StrCUName += item.ToolTipText[x];
                                x++;
                            }
                            
                            messagebox.Add(StrCUName);
                            break;

						// AUDIO_OUT and any other index add no type-specific fields.
						default:
							break;
					}

					// The type index i and the parsed values prefill the dialog; it is stored
					// first so forwarded replies reach it.
					FormCreateAction formCreateAciton=new FormCreateAction(this.m_globalParam,i,messagebox);
					this.m_createAction=formCreateAciton;
					if(System.Windows.Forms.DialogResult.OK!=formCreateAciton.ShowDialog())
					{
						this.m_createAction=null;
						return;
					}

					if(null==this.m_createAction.Action)
					{
						this.m_createAction=null;
						return;
					}

					// Only target and count are refreshed; the first column keeps its existing
					// label.
					item.SubItems[1].Text = this.m_createAction.Action.target.ToString();
					item.SubItems[2].Text = this.m_createAction.Action.iCount.ToString();
				

					item.Tag              = this.m_createAction.Action;

					// Tooltip and Name are rebuilt in the same layout, so a later double-click
					// parses the new values.
					item.ToolTipText      = MultiLanguage.ConvertString("FormCreateAction","Interval","执行间隔:")+this.m_createAction.Action.iInterval.ToString()+"\n"
						+MultiLanguage.ConvertString("FormCreateAction","FirstTimeDelay","首次动作延时:")+this.m_createAction.Action.iDelay.ToString()+"\n"+this.m_createAction.Action.others;
					item.Name             = MultiLanguage.ConvertString("FormCreateAction","Interval","执行间隔:")+this.m_createAction.Action.iInterval.ToString()+"\n"
						+MultiLanguage.ConvertString("FormCreateAction","FirstTimeDelay","首次动作延时:")+this.m_createAction.Action.iDelay.ToString()+"\n"+this.m_createAction.Action.others;
					this.m_createAction   = null;
					return;
				}
			}
			#endregion
		}

		/// <summary>
		/// Disposes designer components only on an explicit Dispose, not from the finalizer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Builds the Add and Delete buttons and a details list view with per-row tooltips shown on
		/// hover; the click, double-click and Load handlers are wired here.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonDel = new System.Windows.Forms.Button();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.listViewAction = new System.Windows.Forms.ListView();
			this.columnHeaderType = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderTarget = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderTimes = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();

			this.buttonDel.Location = new System.Drawing.Point(116, 3);
			this.buttonDel.Name = "buttonDel";
			this.buttonDel.Size = new System.Drawing.Size(75, 23);
			this.buttonDel.TabIndex = 5;
			this.buttonDel.Text = "删除";
			this.buttonDel.UseVisualStyleBackColor = true;
			this.buttonDel.Click += new System.EventHandler(this.buttonDel_Click);

			this.buttonAdd.Location = new System.Drawing.Point(3, 3);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(107, 23);
			this.buttonAdd.TabIndex = 4;
			this.buttonAdd.Text = "增加动作...";
			this.buttonAdd.UseVisualStyleBackColor = true;
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);

			this.listViewAction.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
				| System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.listViewAction.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.columnHeaderType,
				this.columnHeaderTarget,
				this.columnHeaderTimes});
			this.listViewAction.FullRowSelect = true;
			this.listViewAction.GridLines = true;
			this.listViewAction.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listViewAction.Location = new System.Drawing.Point(3, 32);
			this.listViewAction.MultiSelect = false;
			this.listViewAction.Name = "listViewAction";
			this.listViewAction.ShowItemToolTips = true;
			this.listViewAction.Size = new System.Drawing.Size(455, 419);
			this.listViewAction.TabIndex = 3;
			this.listViewAction.UseCompatibleStateImageBehavior = false;
			this.listViewAction.View = System.Windows.Forms.View.Details;
			this.listViewAction.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewAction_MouseDoubleClick);

			this.columnHeaderType.Text = "类型";
			this.columnHeaderType.Width = 139;

			this.columnHeaderTarget.Text = "动作对象";
			this.columnHeaderTarget.Width = 139;

			this.columnHeaderTimes.Text = "动作次数";
			this.columnHeaderTimes.Width = 109;

			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.buttonDel);
			this.Controls.Add(this.buttonAdd);
			this.Controls.Add(this.listViewAction);
			this.Name = "UserControlAction";
			this.Size = new System.Drawing.Size(458, 454);
			this.Load += new System.EventHandler(this.UserControlAction_Load);
			this.ResumeLayout(false);
		}
		#endregion

	}
}
