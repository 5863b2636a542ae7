/*
 * Exercises the MMC snap-in framework without a console. Registration writes keys under HKLM
 * Software\Microsoft\MMC, an extension inserts its own node when the primary's root expands, and a
 * context-menu command reaches its item's handler. TestConsole records the scope items the
 * snap-ins insert and the menu items they add. The tests call Initialize, QueryDataObject, Notify,
 * GetDisplayInfo, AddMenuItems and Command in the order a console does, passing each data object
 * as a raw IUnknown pointer that the test releases in finally.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Quest.MMC;
using Quest.MMC.External;
using Quest.MMC.Menu;
using Quest.MMC.Utils;
using Xunit;

namespace Quest.Tests
{
	/// <summary>
	/// The test's own primary snap-in: its root has the node type the extensions look for.
	/// </summary>
	[Guid("b6b0a24f-c39e-4189-a9ec-d9d7176f914b"), SnapinRegistration("Test primary")]
	public class TestPrimarySnapin : PrimarySnapinView
	{
		public TestPrimarySnapin()
		{
			// The root takes the node type in Common.nodeTypeGuid, the one the extension's expand
			// handler tests for and the one registration lists under NodeTypes.
			IsDynamicImages = false;
			StaticNode.GUID = new Guid(Common.nodeTypeGuid);
		}

		public override string CodeBase
		{
			get { return GetType().Assembly.CodeBase; }
		}

		public override bool ConnectionCanceled { get; set; }
	}

	[Guid("32e66241-599f-4288-8a83-cb8d2167c718"), SnapinRegistration("Test extension")]
	public class TestExtensionSnapin : ExtensionSnapinView
	{
	}

	/// <summary>
	/// The About class is registered for the primary's CLSID; the registration test expects its
	/// GUID as the primary's About value.
	/// </summary>
	[Guid("78266fb6-617e-42f1-9028-e63e586f784f"), AboutRegistration("b6b0a24f-c39e-4189-a9ec-d9d7176f914b")]
	public class TestAbout : SnapinAbout
	{
	}

	/// <summary>
	/// The console side of one snap-in, as a managed host gives it: it records what the snap-in
	/// inserts and adds to a menu.
	/// </summary>
	public class TestConsole : IConsole2, IConsoleNameSpace2, IImageList, IConsoleVerb, IContextMenuCallback
	{
		public List<SCOPEDATAITEM> Inserted = new List<SCOPEDATAITEM>();
		public List<CONTEXTMENUITEM> MenuItems = new List<CONTEXTMENUITEM>();

		/// <summary>
		/// It returns S_FALSE with no object, so no custom result view is offered.
		/// </summary>
		public int QueryResultView(out object pUnknown) { pUnknown = null; return Constants.S_FALSE; }
		/// <summary>
		/// The image list and the verb object are this console itself, so those calls land on the
		/// empty members below.
		/// </summary>
		public void QueryScopeImageList(out IImageList ppImageList) { ppImageList = this; }
		public void QueryConsoleVerb(out IConsoleVerb ppConsoleVerb) { ppConsoleVerb = this; }
		public void SelectScopeItem(int hScopeItem) { }
		public void GetMainWindow(ref int phwnd) { }

		public void InsertItem(ref SCOPEDATAITEM item)
		{
			// The handle is written back through the ref parameter before the item is recorded:
			// the first item gets 100, the second 101, and the snap-in must read it from there to
			// set the node's ScopeHandle.
			item.ID = 100 + Inserted.Count;
			Inserted.Add(item);
		}
		public void DeleteItem(uint hItem, int fDeleteThis) { }
		public void SetItem(ref SCOPEDATAITEM item) { }
		public void GetItem(ref SCOPEDATAITEM item) { }
		public void GetChildItem(uint item, ref uint pItemChild, ref int pCookie) { }
		public void GetNextItem(uint item, ref uint pItemNext, ref int pCookie) { }
		public void GetParentItem(uint item, ref uint pItemParent, ref int pCookie) { }
		public void Expand(uint hItem) { }
		public void AddExtension(uint hItem, ref Guid lpClsid) { }

		public void ImageListSetIcon(IntPtr pIcon, int nLoc) { }
		public void ImageListSetStrip(int pBMapSm, int pBMapLg, int nStartLoc, int cMask) { }

		public void GetVerbState(MMC_CONSOLE_VERB eCmdID, MMC_BUTTON_STATE nState, ref int pState) { }
		public void SetVerbState(MMC_CONSOLE_VERB eCmdID, MMC_BUTTON_STATE nState, int bState) { }
		public void SetDefaultVerb(MMC_CONSOLE_VERB eCmdID) { }
		public void GetDefaultVerb(ref MMC_CONSOLE_VERB peCmdID) { }

		public void AddItem(ref CONTEXTMENUITEM pItem) { MenuItems.Add(pItem); }
	}

	public class MmcFrameworkTests
	{
		private const string Mmc = @"Software\Microsoft\MMC\";
		/// <summary>
		/// Format "B" puts the GUID in braces, the form the MMC registry key names and value names
		/// use.
		/// </summary>
		private static readonly string Primary = typeof(TestPrimarySnapin).GUID.ToString("B");
		private static readonly string Extension = typeof(TestExtensionSnapin).GUID.ToString("B");
		private static readonly string NodeType = new Guid(Common.nodeTypeGuid).ToString("B");

		[Fact]
		public void RegisteringPrimaryAndExtensionWritesTheConsoleKeys()
		{
			// as regasm does: the [ComRegisterFunction] of each class
			PrimarySnapinView.RegisterSnapIn(typeof(TestPrimarySnapin));
			ExtensionSnapinView.RegisterSnapIn(typeof(TestExtensionSnapin));
			try
			{
				using (RegistryKey primary = Registry.LocalMachine.OpenSubKey(Mmc + @"SnapIns\" + Primary))
				{
					Assert.Equal("Test primary", primary.GetValue("NameString"));
					Assert.Equal(typeof(TestAbout).GUID.ToString("B"), primary.GetValue("About"));
					// Only the primary gets a StandAlone key; the extension's absence of one is
					// checked below.
					Assert.NotNull(primary.OpenSubKey("StandAlone"));
					Assert.NotNull(primary.OpenSubKey(@"NodeTypes\" + NodeType));
				}
				using (RegistryKey extension = Registry.LocalMachine.OpenSubKey(Mmc + @"SnapIns\" + Extension))
				{
					Assert.Equal("Test extension", extension.GetValue("NameString"));
					Assert.Null(extension.OpenSubKey("StandAlone"));
				}
				// The extension is listed under the node type's NameSpace key: one value named by
				// its CLSID, holding its name string.
				string nameSpace = Mmc + @"NodeTypes\" + NodeType + @"\Extensions\NameSpace";
				using (RegistryKey extensions = Registry.LocalMachine.OpenSubKey(nameSpace))
				{
					Assert.Equal("Test extension", extensions.GetValue(Extension));
				}

				// Unregistering removes the extension's SnapIns key and its NameSpace value, but
				// the NameSpace key itself remains, since it is opened again afterwards.
				ExtensionSnapinView.UnregisterSnapIn(typeof(TestExtensionSnapin));
				Assert.Null(Registry.LocalMachine.OpenSubKey(Mmc + @"SnapIns\" + Extension));
				using (RegistryKey extensions = Registry.LocalMachine.OpenSubKey(nameSpace))
				{
					Assert.Null(extensions.GetValue(Extension));
				}
			}
			finally
			{
				// The cleanup runs even when the extension was already unregistered inside the
				// try, and it removes the registry keys when an assertion fails.
				Common.UnregisterSnapin(typeof(TestExtensionSnapin));
				Common.UnregisterSnapin(typeof(TestPrimarySnapin));
			}
		}

		[Fact]
		public void ExtensionGetsThePrimarysRootFromItsDataObject()
		{
			TestPrimarySnapin primary = new TestPrimarySnapin();
			TestExtensionSnapin extension = new TestExtensionSnapin();
			SnapinNode child = null;
			// The child is added only when the root of the primary's node type expands, and it is
			// built on the extension, so it belongs to the extension's nodes.
			extension.BeforeNodeExpanded += delegate(SnapinNode node)
			{
				if (node.GUID == new Guid(Common.nodeTypeGuid))
				{
					child = new SnapinNode(extension);
					child.DisplayName = "Child";
					node.Add(child);
				}
			};
			TestConsole primaryConsole = new TestConsole();
			TestConsole extensionConsole = new TestConsole();
			primary.Initialize(primaryConsole);
			extension.Initialize(extensionConsole);

			IDataObject root;
			// Cookie 0 asks for the primary's root scope item.
			primary.QueryDataObject(0, (uint)DATA_OBJECT_TYPES.CCT_SCOPE, out root);
			// GetIUnknownForObject adds a reference, and the Release in finally balances it.
			IntPtr pointer = Marshal.GetIUnknownForObject(root);
			try
			{
				// Each snap-in sees the same expand notice: argument 1 means expanding, and 7 is
				// the parent's scope handle. Both return 0. The extension learns the node type
				// from the primary's data object.
				Assert.Equal(0, primary.Notify(pointer, MMC_NOTIFY_TYPE.MMCN_EXPAND, (IntPtr)1, (IntPtr)7));
				Assert.Equal(0, extension.Notify(pointer, MMC_NOTIFY_TYPE.MMCN_EXPAND, (IntPtr)1, (IntPtr)7));
			}
			finally
			{
				Marshal.Release(pointer);
			}

			// the extension's child went in under the root's handle, through the extension's console
			Assert.Empty(primaryConsole.Inserted);
			// Only the extension's console receives an insert: the parent handle 7 as relativeID,
			// the child's cookie as lParam, and the ID that TestConsole assigned as the child's
			// ScopeHandle.
			SCOPEDATAITEM item = Assert.Single(extensionConsole.Inserted);
			Assert.Equal(7, item.relativeID);
			Assert.Equal(child.Cookie, item.lParam);
			Assert.Equal(item.ID, child.ScopeHandle);
			SCOPEDATAITEM info = new SCOPEDATAITEM();
			info.mask = Constants.SDI_STR;
			info.lParam = item.lParam;
			// With SDI_STR set, the cookie in lParam selects the node, and displayname is returned
			// as a COM-allocated string that the caller frees.
			extension.GetDisplayInfo(ref info);
			Assert.Equal("Child", Marshal.PtrToStringUni(info.displayname));
			Marshal.FreeCoTaskMem(info.displayname);
		}

		[Fact]
		public void ContextMenuCommandReachesItsItemsHandler()
		{
			TestPrimarySnapin primary = new TestPrimarySnapin();
			SnapinNode node = new SnapinNode(primary);
			primary.StaticNode.Add(node);
			SnapinNode ran = null;
			SnapinNode other = null;
			// The two items have different command IDs, so the command can reach only the handler
			// of the item it names.
			node.TaskMenu.Add(new SnapinMenuItem("Run", "Runs it", 47001, delegate(object sender, SnapinMenuEventArgs e) { ran = e.Node; }));
			node.TaskMenu.Add(new SnapinMenuItem("Other", "Other one", 47002, delegate(object sender, SnapinMenuEventArgs e) { other = e.Node; }));
			TestConsole console = new TestConsole();
			primary.Initialize(console);

			IDataObject data;
			primary.QueryDataObject(node.Cookie, (uint)DATA_OBJECT_TYPES.CCT_SCOPE, out data);
			IntPtr pointer = Marshal.GetIUnknownForObject(data);
			try
			{
				int allowed = 0xF;
				primary.AddMenuItems(pointer, console, ref allowed);
				CONTEXTMENUITEM run = console.MenuItems.Find(m => m.strName == "Run");
				// Task-menu items go to the primary task insertion point.
				Assert.Equal(unchecked((uint)CONTEXTMENUTYPE_PRIMARY.CCM_INSERTIONPOINTID_PRIMARY_TASK), run.lInsertionPointID);
				// The command ID chosen from the recorded menu item, together with the node's data
				// object, leads to Run's handler, which receives the node as e.Node; Other's
				// handler stays unrun.
				primary.Command(run.lCommandID, pointer);
			}
			finally
			{
				Marshal.Release(pointer);
			}
			Assert.Same(node, ran);
			Assert.Null(other);
		}
	}
}
