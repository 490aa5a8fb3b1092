window.showCustomToast = function (message) {
    var toast = document.createElement("div");
    toast.className = "custom-toast";
    toast.textContent = message;
    document.getElementById("toast-container").appendChild(toast);
    setTimeout(function () { toast.remove(); }, 4000);
};

window.openFile = function () {
    var input = document.createElement("input");
    input.type = "file";
    input.click();
};
