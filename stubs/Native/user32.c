/*
 * Stand-in for the Windows hook, key state and drag-drop functions of user32.dll and ole32.dll,
 * built into libuser32.so and libole32.so. It keeps the installed hook procedures and the key
 * states; the stand-in Visual Studio calls StandInSendMouse and StandInSendKey to deliver its
 * windows' mouse and key messages to the installed hooks, as Windows does.
 */
#include <stdint.h>
#include <stdlib.h>

typedef int (*HOOKPROC)(int nCode, int wParam, intptr_t lParam);

#define MAX_HOOKS 64
#define WH_KEYBOARD 2
#define WH_MOUSE 7
#define DRAGDROP_S_DROP 0x00040100

typedef struct {
	int x;
	int y;
} POINT;

/* MOUSEHOOKSTRUCTEX */
typedef struct {
	POINT pt;
	void *hwnd;
	unsigned int wHitTestCode;
	uintptr_t dwExtraInfo;
	unsigned int mouseData;
} MOUSEHOOKSTRUCTEX;

static int hook_types[MAX_HOOKS + 1];
static HOOKPROC hook_procs[MAX_HOOKS + 1];
static unsigned char key_down[256];
static int last_drop;

/*
 * A data object as ole32 hands it out: IUnknown, then the IDataObject methods, none of which the
 * drag-drop here reads; it carries the host's cookie for the data it stands for.
 */
typedef struct DataObject {
	void **vtbl;
	int refs;
	int cookie;
} DataObject;

static long QueryInterface(DataObject *self, void *iid, void **object)
{
	*object = self;
	self->refs++;
	return 0;
}

static unsigned long AddRef(DataObject *self)
{
	return ++self->refs;
}

static unsigned long Release(DataObject *self)
{
	return --self->refs;
}

static long NotImplemented(void)
{
	return 0x80004001L; /* E_NOTIMPL */
}

static void *data_object_vtbl[12] = {
	QueryInterface, AddRef, Release,
	NotImplemented, NotImplemented, NotImplemented, NotImplemented,
	NotImplemented, NotImplemented, NotImplemented, NotImplemented,
	NotImplemented
};

/* A new data object for the host's cookie (not freed: a host hands out a few). */
void *StandInCreateDataObject(int cookie)
{
	DataObject *object = malloc(sizeof(DataObject));
	object->vtbl = data_object_vtbl;
	object->refs = 1;
	object->cookie = cookie;
	return object;
}

/* Handles are 1..MAX_HOOKS; a free slot has no procedure. */
int SetWindowsHookEx(int idHook, HOOKPROC lpfn, void *hMod, int dwThreadId)
{
	for (int handle = 1; handle <= MAX_HOOKS; handle++) {
		if (hook_procs[handle] == 0) {
			hook_types[handle] = idHook;
			hook_procs[handle] = lpfn;
			return handle;
		}
	}
	return 0;
}

int UnhookWindowsHookEx(int hhk)
{
	if (hhk < 1 || hhk > MAX_HOOKS || hook_procs[hhk] == 0)
		return 0;
	hook_procs[hhk] = 0;
	return 1;
}

/* The chain runs from the most recently installed hook (the highest handle) down. */
static int call_from(int type, int below, int nCode, int wParam, intptr_t lParam)
{
	for (int handle = below - 1; handle >= 1; handle--) {
		if (hook_procs[handle] != 0 && hook_types[handle] == type)
			return hook_procs[handle](nCode, wParam, lParam);
	}
	return 0;
}

int CallNextHookEx(int hhk, int nCode, int wParam, intptr_t lParam)
{
	if (hhk < 1 || hhk > MAX_HOOKS)
		return 0;
	return call_from(hook_types[hhk], hhk, nCode, wParam, lParam);
}

short GetAsyncKeyState(int vKey)
{
	return (vKey >= 0 && vKey < 256 && key_down[vKey]) ? (short)0x8000 : 0;
}

/* The drop always lands, with the first allowed effect; the host reads which data was dropped. */
int DoDragDrop(DataObject *pDataObj, void *pDropSource, int dwOKEffects, int *pdwEffect)
{
	*pdwEffect = dwOKEffects & -dwOKEffects;
	last_drop = pDataObj == 0 ? 0 : pDataObj->cookie;
	return DRAGDROP_S_DROP;
}

/* The cookie of the data object dropped last, or 0. */
int StandInLastDrop(void)
{
	return last_drop;
}

/* Delivers a mouse message at a screen point to the mouse hooks; non-zero means swallowed. */
int StandInSendMouse(int message, int x, int y, unsigned int mouseData)
{
	MOUSEHOOKSTRUCTEX data = { { x, y }, 0, 0, 0, mouseData };
	return call_from(WH_MOUSE, MAX_HOOKS + 1, 0, message, (intptr_t)&data);
}

/* Delivers a key going down or up to the keyboard hooks; bit 31 of lParam marks a key going up. */
int StandInSendKey(int vKey, int up)
{
	intptr_t lParam = 1;
	if (vKey >= 0 && vKey < 256) {
		if (!up && key_down[vKey])
			lParam |= 0x40000000;
		key_down[vKey] = up ? 0 : 1;
	}
	if (up)
		lParam |= 0xC0000000u;
	return call_from(WH_KEYBOARD, MAX_HOOKS + 1, 0, vKey, lParam);
}
