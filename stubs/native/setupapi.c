/*
 * Stands in for Windows setupapi.dll: only SetupCopyOEMInf and SetupUninstallOEMInf, the two
 * functions 005's Win7SystemProxy imports.
 *
 * The driver store is the folder $WINDOWS_STANDIN/DriverStore/. An INF copied in is stored there
 * as oem<N>.inf, N the lowest number from 0 not yet taken (oem0.inf, oem1.inf, ...); an INF whose
 * bytes equal those of a stored oem<N>.inf counts as already in the store under that name.
 * SetupCopyOEMInf gives back only the size of the stored INF's full name, as 005 passes no buffer
 * for the name itself. SetupUninstallOEMInf takes such a stored name (oem<N>.inf) and deletes that
 * file.
 *
 * Strings are UTF-8 (the imports' default charset under Mono on Linux). A failure returns FALSE
 * with the Windows error code in errno, which Mono hands to Marshal.GetLastWin32Error.
 */
#include <dirent.h>
#include <errno.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_PATH_NOT_FOUND 3
#define ERROR_FILE_EXISTS 80
#define SP_COPY_NOOVERWRITE 0x8

static char *read_file(const char *path, long *size)
{
	FILE *f = fopen(path, "rb");
	char *data;

	if (!f)
		return NULL;
	fseek(f, 0, SEEK_END);
	*size = ftell(f);
	fseek(f, 0, SEEK_SET);
	data = malloc(*size + 1);
	*size = (long)fread(data, 1, *size, f);
	fclose(f);
	return data;
}

int SetupCopyOEMInf(const char *sourceInfFileName, const char *oemSourceMediaLocation, int oemSourceMediaType,
	int copyStyle, char *destinationInfFileName, int destinationInfFileNameSize, int *requiredSize,
	char **destinationInfFileNameComponent)
{
	const char *standin = getenv("WINDOWS_STANDIN");
	char store[4096], path[4200];
	long size, storedSize;
	char *inf, *stored;
	int n, maxN = -1, freeN = -1, foundN = -1, exists = 0;
	DIR *dir;
	struct dirent *entry;
	FILE *f;

	if (!standin) {
		errno = ERROR_PATH_NOT_FOUND;
		return 0;
	}
	inf = read_file(sourceInfFileName, &size);
	if (!inf) {
		errno = ERROR_FILE_NOT_FOUND;
		return 0;
	}
	snprintf(store, sizeof store, "%s/DriverStore", standin);
	mkdir(standin, 0777);
	mkdir(store, 0777);

	dir = opendir(store);
	while (dir && (entry = readdir(dir)) != NULL) {
		char tail;
		if (sscanf(entry->d_name, "oem%d.in%c", &n, &tail) == 2 && tail == 'f' && n > maxN)
			maxN = n;
	}
	if (dir)
		closedir(dir);
	for (n = 0; n <= maxN && foundN < 0; n++) {
		snprintf(path, sizeof path, "%s/oem%d.inf", store, n);
		stored = read_file(path, &storedSize);
		if (!stored) {
			if (freeN < 0)
				freeN = n;
			continue;
		}
		if (storedSize == size && memcmp(stored, inf, size) == 0)
			foundN = n;
		free(stored);
	}
	if (foundN >= 0) {
		n = foundN;
		exists = 1;
	} else {
		n = freeN >= 0 ? freeN : maxN + 1;
		snprintf(path, sizeof path, "%s/oem%d.inf", store, n);
		f = fopen(path, "wb");
		if (!f) {
			free(inf);
			errno = ERROR_PATH_NOT_FOUND;
			return 0;
		}
		fwrite(inf, 1, size, f);
		fclose(f);
	}
	free(inf);

	/* The size of the stored INF's full name goes back as on Windows, also when it was already there. */
	snprintf(path, sizeof path, "%s/oem%d.inf", store, n);
	if (requiredSize)
		*requiredSize = (int)strlen(path) + 1;
	if (exists && (copyStyle & SP_COPY_NOOVERWRITE)) {
		errno = ERROR_FILE_EXISTS;
		return 0;
	}
	errno = 0;
	return 1;
}

int SetupUninstallOEMInf(const char *infFileName, int flags, void *reserved)
{
	const char *standin = getenv("WINDOWS_STANDIN");
	char path[4200];

	if (!standin) {
		errno = ERROR_PATH_NOT_FOUND;
		return 0;
	}
	snprintf(path, sizeof path, "%s/DriverStore/%s", standin, infFileName);
	if (remove(path) != 0) {
		errno = ERROR_FILE_NOT_FOUND;
		return 0;
	}
	errno = 0;
	return 1;
}
